/*
 * Defines the XML payload classes for carnet data as nested types that extend the framework
 * PojoClasses. ArmInfo is built from an Arm: it first reads the last sync change id and per-status
 * certificate counts through the managers, then probes the local machine through WMI and the
 * registry, and it serializes the results as attributes of an arm element.
 * CertificateChangeCarnets reads a certificate-change element and turns it into a
 * CertificateChange, translating blank status codes into certificate status codes along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.util.xml;
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.util.enumerations;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Management;


namespace JalvaTor.Carnet.util.xml
{
    public class PojoClasses : JalvaTor.Framework.util.xml.PojoClasses
    {

        /// <summary>
        /// A plain holder with no XML attributes. Its certificates list starts empty rather than
        /// null, so callers can add to it at once.
        /// </summary>
        public class CertificatePackage
        {
            public String program;
            public String programVersion;
            public String programFullVersion;
            public Int32 belmevelNr;
            public Int32 armNr;
            public Nullable<DateTime> dateOfCreate;
            public Int32 lastKnownChange;
            public IList<Certificate> certificates = new List<Certificate>();
        }

        [Serializable()]
        [XmlRoot("arm")]
        public class ArmInfo
        {
            [XmlAttribute]
            public Int32 lastKnownChange;
            [XmlAttribute]
            public Int64 stat7;
            [XmlAttribute]
            public Int64 stat8;
            [XmlAttribute]
            public Int64 stat9;
            [XmlAttribute]
            public Int64 stat10;
            [XmlAttribute]
            public Int64 stat11;

            [XmlAttribute]
            public String cpu;

            [XmlAttribute]
            public String memory;

            [XmlAttribute]
            public String driveCapacity;

            [XmlAttribute]
            public String freeSpace;

            [XmlAttribute]
            public String osVersion;

            [XmlAttribute]
            public String netVersion;

            [XmlAttribute]
            public String programPath;

            [XmlAttribute]
            public String defaultBrowser;

         
            /// <summary>
            /// XmlSerializer needs this parameterless constructor to rebuild an instance from XML,
            /// and in that case no manager or machine queries run.
            /// </summary>
            public ArmInfo() : base() {
               
            }

            public ArmInfo(Arm arm): this() {
                SetArmInfo(arm);
            }


            /// <summary>
            /// The manager-backed values come first and sit outside the try block, so an error
            /// there propagates to the caller. Fields for which the managers return nothing keep
            /// their defaults, for example 0 for lastKnownChange when no sync info exists.
            /// </summary>
            public void SetArmInfo(Arm arm)
            {
                ICertificateManager certificateManager = new CertificateManager();
                IArmSyncInfoManager armSyncInfoManager = new ArmSyncInfoManager();

                ArmSyncInfo armSyncInfo = armSyncInfoManager.GetLastArmSyncInfo(arm);
                if (armSyncInfo != null)
                {
                    lastKnownChange = armSyncInfo.LastChangeId;
                }

                IList<Object[]> list = certificateManager.GetCertificatesStatusCount(arm);
                foreach (Object[] obj in list)
                {
                    if (obj != null)
                    {
                        // Each row pairs a status code with a count that must unbox as long. For
                        // example, a row holding Canceled with count 3 sets stat9 to 3. Null rows
                        // and statuses outside the five cases are ignored.
                        switch ((int)obj[0])
                        {
                            case (int)CertificateStatus.Issued:
                                stat7 = (long)obj[1];
                                break;
                            case (int)CertificateStatus.Corrupt:
                                stat8 = (long)obj[1];
                                break;
                            case (int)CertificateStatus.Canceled:
                                stat9 = (long)obj[1];
                                break;
                            case (int)CertificateStatus.ReplacedIssued:
                                stat10 = (long)obj[1];
                                break;
                            case (int)CertificateStatus.Lost:
                                stat11 = (long)obj[1];
                                break;
                        }
                    }
                }

                // Every machine query sits inside one catch-all block, so the first failure stops
                // the remaining probes. Fields filled before the failure keep their values, and
                // the rest stay null.
                try
                {
                    WqlObjectQuery query = new WqlObjectQuery("Select * from Win32_Processor");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);

                    Int32 procIt = 0;

                    // cpu starts out null, and concatenating onto null in C# yields just the
                    // appended text. Two processors therefore produce "NameA NameB ", which the
                    // Trim below reduces before the 128-character cap.
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        cpu += obj["Name"] + " ";
                        procIt++;
                    }
                    searcher.Dispose();

                    cpu = cpu.Trim();
                    if (cpu.Length > 128)
                        cpu = cpu.Substring(0, 128);

                    query = new WqlObjectQuery("SELECT * FROM Win32_OperatingSystem");
                    searcher = new ManagementObjectSearcher(query);
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        // WMI reports FreePhysicalMemory in kilobytes, so dividing by 1024 stores
                        // free memory in megabytes as text.
                        memory += ((UInt64)obj["FreePhysicalMemory"] / 1024).ToString();
                        osVersion += obj["Caption"] + " " + obj["CSDVersion"];
                    }
                    searcher.Dispose();

                    if (osVersion.Length > 256)
                        osVersion = osVersion.Trim().Substring(0, 256);

                    // Path.GetDirectoryName turns the CodeBase URI into a form that starts with
                    // "file:\". Stripping those six characters from a value such as "file:\C:\App"
                    // leaves "C:\App" as programPath.
                    String appStr = "file:\\";
                    String dirStr = System.IO.Path.GetDirectoryName(
                        System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);

                    programPath = dirStr.Substring(appStr.Length);

                    if (programPath.Length > 1024)
                        programPath = programPath.Trim().Substring(0, 1024);

                    // The two characters after the "file:\" prefix are the drive, such as "C:",
                    // and they select the matching Win32_LogicalDisk instance.
                    String path = @"\root\cimv2:Win32_LogicalDisk.DeviceID='" + 
                                  dirStr.Substring(dirStr.IndexOf(appStr) + appStr.Length, 2) + @"'";

                    ManagementObject logicalDisk = new ManagementObject(path);
                    // Size and FreeSpace arrive in bytes, and dividing by 1048576 (1024 × 1024)
                    // stores them as whole megabytes.
                    driveCapacity = ((UInt64)logicalDisk["Size"] / 1048576).ToString();
                    freeSpace = ((UInt64)logicalDisk["FreeSpace"] / 1048576).ToString();
                    logicalDisk.Dispose();

                    Microsoft.Win32.RegistryKey dotNetHive =
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                            "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP", false);
                    // Each subkey name under the NDP key is appended with a trailing space, and
                    // the result is then trimmed and capped at 128 characters.
                    foreach (string keyName in dotNetHive.GetSubKeyNames())
                        netVersion += keyName + " ";
                    dotNetHive.Close();

                    netVersion = netVersion.Trim();
                    if (netVersion.Length > 128)
                        netVersion = netVersion.Substring(0, 128);

                    // Reads the default value of the http open command, which is the command line
                    // used to open web links, then caps it at 1024 characters.
                    defaultBrowser = Microsoft.Win32.Registry.GetValue(
                        "HKEY_CLASSES_ROOT\\http\\shell\\open\\command", null, null).ToString().Trim();
                    if (defaultBrowser.Length > 1024)
                        defaultBrowser = defaultBrowser.Substring(0, 1024);

                }
                catch (Exception) { }
            }
        }


        /// <summary>
        /// Used to read change records from XML. The id is 0 unless the element carries an id
        /// attribute.
        /// </summary>
        [Serializable()]
        [XmlRoot("certificate-change")]
        public class CertificateChangeCarnets
        {
            [XmlAttribute]
            public Int32 id = 0;
            [XmlIgnore]
            public DateTime date;
            /// <summary>
            /// The date travels as text in day.month.year hours:minutes form and is parsed with the
            /// invariant culture. Seconds are therefore lost on a round trip, and ParseExact throws
            /// on text in any other form.
            /// </summary>
            [XmlAttribute("date")]
            public String XmlDate
            {
                get { return date.ToString("dd.MM.yyyy HH:mm"); }
                set { date = DateTime.ParseExact(value, "dd.MM.yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture); }
            }
            [XmlAttribute]
            public String oldReferenceNo;
            [XmlAttribute]
            public Int32 oldStatus;
            [XmlAttribute]
            public String newReferenceNo;
            [XmlAttribute]
            public Int32 newStatus;
            [XmlAttribute("guid")]
            public String guid;

            public CertificateChange GetCertificateChange()
            {
                CertificateChange certificateChange = new CertificateChange();

                certificateChange.id = id;
                certificateChange.date = date;
                certificateChange.oldReferenceNo = oldReferenceNo;

                // For the old status, only the issued and assigned blank codes are translated. Any
                // other code, used included, is copied through unchanged.
                if(oldStatus == (int)eCarnetBlankStatus.issued)
                    certificateChange.oldStatus = (int)eCertificateStatus.issued;
                else if(oldStatus == (int)eCarnetBlankStatus.assigned)
                    certificateChange.oldStatus = (int)eCertificateStatus.assigned;
                else
                    certificateChange.oldStatus = oldStatus;

                certificateChange.newReferenceNo = newReferenceNo;

                // For the new status, used is also treated as assigned. An incoming used blank
                // therefore ends up with the assigned certificate status.
                if(newStatus == (int)eCarnetBlankStatus.issued)
                    certificateChange.newStatus = (int)eCertificateStatus.issued;
                else if(newStatus == (int)eCarnetBlankStatus.assigned || newStatus == (int)eCarnetBlankStatus.used)
                    certificateChange.newStatus = (int)eCertificateStatus.assigned;
                else
                    certificateChange.newStatus = newStatus;

                // The guid attribute is carried over in oldBlankNoStr.
                certificateChange.oldBlankNoStr = guid;

                return certificateChange;

            }
        }

        /// <summary>
        /// Adds no members of its own. It only gives the framework CertificateError the XML root
        /// name certificate.
        /// </summary>
        [Serializable()]
        [XmlRoot("certificate")]
        public class ValidateCertificate : JalvaTor.Framework.util.xml.PojoClasses.CertificateError { }

    }
    
}
