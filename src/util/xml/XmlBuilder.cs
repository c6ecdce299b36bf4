/*
 * Builds the XML text of certificate data packets, one to send to the central database and one to
 * write to a local file. Both wrap a dataPacket root around certificates serialized by
 * BuildCertificate. The sent packet adds arm info from BuildArmInfo. The local one writes its own
 * XML declaration, arm attributes and arm element by hand. Failures surface as
 * AppXMLBuiderException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml;
using JalvaTor.Carnet.models;


namespace JalvaTor.Carnet.util.xml
{
    /// <summary>
    /// Класс для формирования xml посылки
    /// </summary>
    public class XmlBuilder
    {
        private static String BuildArmInfo(Arm arm)
        {
            try
            {
                PojoClasses.ArmInfo armInfo = new PojoClasses.ArmInfo(arm);
                // Serializes the PojoClasses.ArmInfo wrapper built from the arm, not the Arm
                // itself.
                XmlSerializer serializer = new XmlSerializer(armInfo.GetType());
                 
                StringBuilder sb = new StringBuilder();
                StringWriter textWriter = new StringWriter(sb, CultureInfo.InvariantCulture);
                // The single empty prefix and namespace mapping keeps the serializer from adding
                // xmlns:xsi and xmlns:xsd to the root. The declaration the serializer writes
                // starts at index 0, so removing IndexOf("?>") + 2 characters from there drops it
                // through its closing ?>. What remains is a bare element that can sit inside
                // dataPacket.
                serializer.Serialize(textWriter, armInfo, new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName("", "") }));
                //Удаляем заголовок из xml-строки
                return sb.ToString().Remove(sb.ToString().IndexOf("<?"), (sb.ToString().IndexOf("?>") + 2));
            }
            catch (Exception e)
            {
                throw new AppXMLBuiderException("error_buildingxml_arminfo", e);
            }
        }

        /// <summary>
        /// Формирует xml представление сертификата для передачи в ЦБД
        /// </summary>        
        public static String BuildCertificate(Certificate certificate)
        {
            try
            {
                // Uses the runtime type, so a subclass of Certificate is serialized with its own
                // members.
                XmlSerializer serializer = new XmlSerializer(certificate.GetType());

                StringBuilder sb = new StringBuilder();
                StringWriter textWriter = new StringWriter(sb, CultureInfo.InvariantCulture);
                serializer.Serialize(textWriter, certificate, new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName("", "") }));
                //Удаляем заголовок из xml-строки
                return sb.ToString().Remove(sb.ToString().IndexOf("<?"), (sb.ToString().IndexOf("?>") + 2));
            }
            catch (Exception e)
            {
                throw new AppXMLBuiderException("error_buildingxml_certificate", e);
            }
        }

        /// <summary>
        /// Produces the packet without an XML declaration. With an empty list it still holds the
        /// dataPacket element and the arm info. Builder exceptions pass through, and any others
        /// become error_buildxml.
        /// </summary>
        public static String BuildCertificatePackage(Arm arm, IList<Certificate> certificates)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("<dataPacket version=\"2.0\" name=\"mcod\">");

                sb.AppendLine(BuildArmInfo(arm));

                foreach (Certificate cert in certificates)
                {
                    // SetStatusForCbd runs on each certificate before it is serialized, so
                    // whatever it changes ends up in the sent XML. The local-file packet skips
                    // this call.
                    cert.SetStatusForCbd();
                    sb.AppendLine(BuildCertificate(cert));
                }

                sb.AppendLine("</dataPacket>");

                return sb.ToString();
            }
            catch (AppXMLBuiderException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new AppXMLBuiderException("error_buildxml", e);
            }
        }

        /// <summary>
        /// Takes its arguments in the opposite order to BuildCertificatePackage and handles
        /// exceptions the same way.
        /// </summary>
        public static String BuildCertificatePackageForLocalFile(IList<Certificate> certificates, Arm arm)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");

                // Attribute values are joined in from the arm as they are. DateOfCreate is today's
                // local date in dd.MM.yyyy form.
                sb.AppendLine("<dataPacket version=\"2.0\" name=\"mcod\" " +
                    "Program=\"" + "CARNET.exe" + "\" " +
                  "NumBELMEVEL=\"" + arm.Belmevel.Idx + "\" " +
                  "NumARM=\"" + arm.Idx + "\" " +
                  "ProgramVersion=\"" + arm.ArmVersion + "\" " +
                  "ProgramFullVersion=\"" + arm.ArmFullVersion + "\" " +
                  "DateOfCreate=\"" + DateTime.Now.ToString("dd.MM.yyyy") + "\">");
                // lastKnownChange comes from the first ArmSyncInfos entry. A null list, an empty
                // list or a null first entry all give 0.
                sb.AppendLine("<arm lastKnownChange=\"" + (arm.ArmSyncInfos == null || arm.ArmSyncInfos.Count == 0 || arm.ArmSyncInfos[0] == null ? "0" : arm.ArmSyncInfos[0].LastChangeId.ToString()) + "\"/>");

                foreach (Certificate cert in certificates)
                {
                    sb.AppendLine(BuildCertificate(cert));
                }               

                sb.AppendLine("</dataPacket>");

                return sb.ToString();
            }
            catch (AppXMLBuiderException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new AppXMLBuiderException("error_buildxml", e);
            }
        }
    }
}
