using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.xml;
using CarnetPojo = JalvaTor.Carnet.util.xml.PojoClasses;
using FrameworkPojo = JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// Reads the documents of the central office. A document is checked against its XML schema
    /// when that schema is stored in the database.
    /// </summary>
    public static class XmlParser
    {
        private static IXmlParser parser;

        /// <summary>The program's parser.</summary>
        public static IXmlParser Instance
        {
            get
            {
                if (parser == null)
                {
                    Init();
                }
                return parser;
            }
        }

        /// <summary>Registers the program's parser; done before the key file is read.</summary>
        public static void Init()
        {
            parser = XmlParserImpl.GetInstance();
        }

        public static FrameworkPojo.IcodInfo GetIcodInfo(XmlDocument doc)
        {
            if (parser == null)
            {
                Init();
            }
            return parser.GetIcodInfo(doc);
        }

        public static IList<Country> ParseCountry(string xml, string xsdName)
        {
            return Parse<CountryList>(xml, xsdName).Countries;
        }

        public static IList<Language> ParseLanguage(string xml, string xsdName)
        {
            return Parse<LanguageList>(xml, xsdName).Languages;
        }

        /// <summary>A certificate project of the SIM server.</summary>
        public static Certificate ParseSimProject(string xml, string xsdName)
        {
            return Parse<Certificate>(xml, xsdName);
        }

        /// <summary>
        /// The changes of the central server; each carnet change is turned into a certificate
        /// change (its blank statuses into certificate statuses).
        /// </summary>
        public static FrameworkPojo.CertificateChanges ParseChanges(string xml, string xsdName)
        {
            ChangesList list = Parse<ChangesList>(xml, xsdName);
            FrameworkPojo.CertificateChanges changes = new FrameworkPojo.CertificateChanges();
            changes.lastChangeId = list.lastChangeId;
            changes.date = string.IsNullOrEmpty(list.date) ? DateTime.MinValue : DateUtil.GetDateFromString(list.date);
            foreach (CarnetPojo.CertificateChangeCarnets change in list.Changes)
            {
                changes.certificateList.Add(change.GetCertificateChange());
            }
            return changes;
        }

        /// <summary>The central database's verdict on a certificate (validation, return).</summary>
        public static CarnetPojo.ValidateCertificate ParseValidateCertificate(string xml, string xsdName)
        {
            return Parse<CarnetPojo.ValidateCertificate>(xml, xsdName);
        }

        /// <summary>
        /// The whole certificate read back from its XmlContent (the row holds only the scalar
        /// columns), on the workstation; the certificate itself when it has no XML yet.
        /// </summary>
        public static Certificate DeserializeCertificate(Certificate certificate, Arm arm)
        {
            if (string.IsNullOrEmpty(certificate.XmlContent))
            {
                return certificate;
            }
            Certificate result = Parse<Certificate>(certificate.XmlContent, null);
            result.Sync = certificate.Sync;
            result.XmlContent = certificate.XmlContent;
            result.Arm = arm;
            return result;
        }

        /// <summary>
        /// Checks the document against the stored schema of that name, then reads it as T.
        /// </summary>
        public static T Parse<T>(string xml, string xsdName)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                XsdSchema schema = string.IsNullOrEmpty(xsdName) ? null : new XsdSchemaManager().GetXsdSchemaByFileName(xsdName);
                if (schema != null && schema.FileContent != null)
                {
                    byte[] content = AESDecryptor.Decrypt(schema.FileContent);
                    settings.Schemas.Add(null, XmlReader.Create(new MemoryStream(content)));
                    settings.ValidationType = ValidationType.Schema;
                }
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AppParseException("error_parse_xml", e);
            }
        }

        /// <summary>The changes document: its certificate-change elements, newest change id and date.</summary>
        [XmlRoot("changes")]
        public class ChangesList
        {
            [XmlAttribute]
            public int lastChangeId;

            [XmlAttribute]
            public string date;

            [XmlElement("certificate-change")]
            public List<CarnetPojo.CertificateChangeCarnets> Changes = new List<CarnetPojo.CertificateChangeCarnets>();
        }

        [XmlRoot("countries")]
        public class CountryList
        {
            [XmlElement("country")]
            public List<Country> Countries = new List<Country>();
        }

        [XmlRoot("languages")]
        public class LanguageList
        {
            [XmlElement("language")]
            public List<Language> Languages = new List<Language>();
        }
    }
}
