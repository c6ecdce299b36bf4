using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.xml;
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

        /// <summary>Registers the program's parser; done before the key file is read.</summary>
        public static void Init()
        {
            parser = XmlParserImpl.GetInstance();
        }

        public static PojoClasses.IcodInfo GetIcodInfo(XmlDocument doc)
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

        [XmlRoot("countries")]
        public class CountryList
        {
            [XmlElement("country")]
            public List<Country> Countries = new List<Country>();
        }
    }
}
