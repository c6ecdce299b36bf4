using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// The documents exchanged with the central office, as plain classes. The program's own
    /// PojoClasses derives from this one, so its nested types are seen there by simple name.
    /// </summary>
    public class PojoClasses
    {
        /// <summary>What a workstation key says.</summary>
        public class IcodInfo
        {
            public string armKey;
            public int armNr;
            public DateTime keyExpiration;
            public string serverAddr;
            public int serverPort;
            public int belmevelNr;
            public string belmevelNrStr;
            public string belmevelCity;
            public string belmevelName;
            public string sertType;
        }

        /// <summary>A file of the central server (reference list, program) and its version.</summary>
        public class FileVersion
        {
            [XmlAttribute]
            public string name;

            [XmlAttribute]
            public string version;
        }

        /// <summary>
        /// A central database the workstation may work with, as the greeting lists it: protocol
        /// ("http" or "https", the latter with the workstation's client certificate), host and port.
        /// </summary>
        public class ProtoCfgInfo
        {
            [XmlAttribute]
            public string proto;

            [XmlAttribute]
            public string host;

            [XmlAttribute]
            public int port;
        }

        /// <summary>
        /// The central server's greeting ("hello"): status 0, or a refusal with its text; the
        /// central databases to use in turn, and messages for the user.
        /// </summary>
        [XmlRoot("hello")]
        public class HelloInfo
        {
            [XmlAttribute]
            public int status;

            [XmlAttribute]
            public string statusText;

            [XmlElement("cdb")]
            public List<ProtoCfgInfo> cdbCfg = new List<ProtoCfgInfo>();

            [XmlElement("msg")]
            public List<string> msgList = new List<string>();
        }

        /// <summary>
        /// The versions the central database offers: the program for this kind of workstation,
        /// and the reference lists and XML schemas.
        /// </summary>
        [XmlRoot("version")]
        public class VersionInfo
        {
            [XmlElement("program")]
            public FileVersion program;

            [XmlElement("file")]
            public List<FileVersion> files = new List<FileVersion>();

            public FileVersion GetArmFileVersion()
            {
                return program;
            }
        }

        /// <summary>The answer to a key renewal: status 0 and the new key (base64), or a refusal.</summary>
        [XmlRoot("registration")]
        public class RegistrationInfo
        {
            [XmlAttribute]
            public int status;

            [XmlAttribute]
            public string statusText;

            [XmlElement("icod")]
            public string icod;
        }

        /// <summary>
        /// The central database's verdict on one certificate (its blank number): status 0 stored,
        /// 1 stored again, above 1 refused with the reasons in errors.
        /// </summary>
        public class CertificateError
        {
            [XmlAttribute]
            public int status;

            [XmlAttribute]
            public string blankNr;

            [XmlElement("error")]
            public List<string> errors = new List<string>();

            [XmlIgnore]
            public string GetErrorString
            {
                get { return string.Join(Environment.NewLine, errors); }
            }
        }

        /// <summary>
        /// The answer to a packet of certificates: status 0 all stored, 1 some refused, above 1
        /// none stored (statusText says why); one entry per certificate of the packet.
        /// </summary>
        [XmlRoot("saveCertificate")]
        public class SaveCertificate
        {
            [XmlAttribute]
            public int status;

            [XmlAttribute]
            public string statusText;

            [XmlElement("certificate")]
            public List<CertificateError> errorList = new List<CertificateError>();

            /// <summary>statusText, then the reasons of every refused certificate.</summary>
            [XmlIgnore]
            public string GetErrorString
            {
                get
                {
                    return string.Join(Environment.NewLine, new[] { statusText }
                        .Concat(errorList.Where(e => e.status > 1).Select(e => e.GetErrorString))
                        .Where(s => !string.IsNullOrEmpty(s)));
                }
            }

            /// <summary>The reasons given for that blank, or statusText when it has none.</summary>
            public string GetErrorStringByBlankNo(string blankNo)
            {
                CertificateError error = errorList.FirstOrDefault(e => e.blankNr == blankNo);
                return error == null || error.errors.Count == 0 ? statusText : error.GetErrorString;
            }
        }

        /// <summary>
        /// A change the central office made to a certificate of this workstation: the number and
        /// status it had (and its blank), and the ones it has now.
        /// </summary>
        public class CertificateChange
        {
            public int id;
            public DateTime date;
            public string oldReferenceNo;
            public int oldStatus;
            public string newReferenceNo;
            public int newStatus;
            public string oldBlankNoStr;
        }

        /// <summary>
        /// The changes since the workstation's last known one: lastChangeId is the newest the
        /// server has, date (when set) the day up to which the workstation drops its certificates.
        /// </summary>
        public class CertificateChanges
        {
            public DateTime date;
            public int lastChangeId;
            public List<CertificateChange> certificateList = new List<CertificateChange>();
        }

        /// <summary>The error document a SIM request is answered with instead of a project.</summary>
        [XmlRoot("error")]
        public class ErrorMsgSim
        {
            [XmlAttribute]
            public string code;

            [XmlText]
            public string message;
        }
    }

    /// <summary>Reads the documents of the central office.</summary>
    public interface IXmlParser
    {
        PojoClasses.IcodInfo GetIcodInfo(XmlDocument doc);

        /// <summary>The statistics report template read for the report, as a stream.</summary>
        System.IO.Stream PrepareStatReport(JalvaTor.Framework.model.CertificateStat stat, string templatePath);
    }
}
