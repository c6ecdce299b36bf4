/*
 * Reads workstation and server connection data from an XML document into an IcodInfo, and loads
 * the statistics report template into memory. GetIcodInfo uses the first ROWDATA/ROW element. It
 * reads its attributes tppk, NumLocale, kend, sadr and sport, plus an optional tppn, and then
 * looks among the ROWL children for the English names. Failures on NumLocale, kend, sport and tppn
 * surface as AppParseException with a key named after the attribute. Callers reach one shared
 * instance through GetInstance.
 */
using System;
using JalvaTor.Framework.util.xml;
using System.Xml;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.util.xml
{
    class XmlParserImpl : IXmlParser
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        private static XmlParserImpl _instance;
        public static IXmlParser GetInstance()
        {
            if (_instance == null)
            {
                _instance = new XmlParserImpl();
            }

            return _instance;
        }

        /// <summary>
        /// Returns null when doc is null or has no ROWDATA/ROW element. Otherwise only the first
        /// matching row is read.
        /// </summary>
        public IcodInfo GetIcodInfo(XmlDocument doc)
        {
            var retVal = (IcodInfo)null;

            if (doc == null)
            {
                return retVal;
            }

            XmlElement root = doc.DocumentElement;
            // The descendant axis finds ROWDATA at any depth below the root.
            XmlNodeList rows = root.SelectNodes("descendant::ROWDATA/ROW");

            if (rows == null || rows.Count == 0)
                return retVal;

            XmlElement row = (XmlElement)rows[0];

            // This read is outside any try block, so a missing tppk attribute surfaces as
            // NullReferenceException rather than AppParseException.
            retVal = new IcodInfo()
            {
                armKey = row.Attributes.GetNamedItem("tppk").InnerText,
            };

            {
                string key_ln = null;
                // The AppParseException thrown for an empty value is caught below and wrapped
                // again under the same key. Missing, empty and non-numeric values are therefore
                // all reported as error_parse_icod_numlocale; for example, "12a" fails in
                // int.Parse.
                try
                {
                    key_ln = row.Attributes.GetNamedItem("NumLocale").InnerText;
                    if (String.IsNullOrEmpty(key_ln))
                    {
                        throw new AppParseException("error_parse_icod_numlocale");
                    }

                    // int.Parse uses the thread's current culture.
                    retVal.armNr = int.Parse(key_ln);
                }
                catch (Exception ex)
                {
                    throw new AppParseException("error_parse_icod_numlocale", ex);
                }
            }

            {
                string key_end = null;
                try
                {
                    // Same pattern as NumLocale. Failures of DateUtil.GetDateFromString are
                    // wrapped under error_parse_icod_kend as well.
                    key_end = row.Attributes.GetNamedItem("kend").InnerText;
                    if (String.IsNullOrEmpty(key_end))
                    {
                        throw new AppParseException("error_parse_icod_kend");
                    }

                    retVal.keyExpiration = DateUtil.GetDateFromString(key_end);
                }
                catch (Exception ex)
                {
                    throw new AppParseException("error_parse_icod_kend", ex);
                }
            }

            // Like tppk, this is read without a try block.
            retVal.serverAddr = row.Attributes.GetNamedItem("sadr").InnerText;

            {
                string sport = null;
                try
                {
                    sport = row.Attributes.GetNamedItem("sport").InnerText;
                    if (String.IsNullOrEmpty(sport))
                    {
                        throw new AppParseException("error_parse_icod_sport");
                    }
                    // Same wrapping as NumLocale, reported as error_parse_icod_sport.
                    retVal.serverPort = int.Parse(sport);
                }
                catch (Exception ex)
                {
                    throw new AppParseException("error_parse_icod_sport", ex);
                }
            }

            // tppn is optional. When it is absent, belmevelNrStr stays unset.
            try
            {
                if (row.Attributes.GetNamedItem("tppn") != null)
                {
                    retVal.belmevelNrStr = row.Attributes.GetNamedItem("tppn").InnerText;
                }
            }
            catch (Exception ex)
            {
                throw new AppParseException("error_parse_icod_tppn", ex);
            }

            // English names are taken only when exactly two ROWL elements exist. Otherwise
            // belmevelCity and belmevelName stay unset.
            XmlNodeList rowsL = root.SelectNodes("descendant::ROWDATA/ROW/L/ROWL");
            String LangID = "";

            if (rowsL != null && rowsL.Count == 2)
            {
                foreach (XmlElement rowzL in rowsL)
                {
                    if (rowzL != null && rowzL.Attributes.GetNamedItem("LangID") != null)
                    {
                        LangID = rowzL.Attributes.GetNamedItem("LangID").InnerText;

                        if (!String.IsNullOrEmpty(LangID) && LangID.Equals("1033")) // English
                        {
                            // The first ROWL with LangID 1033 wins. A missing city or name
                            // attribute becomes an empty string.
                            retVal.belmevelCity = rowzL.Attributes.GetNamedItem("belmevelCity") != null ?
                                rowzL.Attributes.GetNamedItem("belmevelCity").InnerText : "";

                            retVal.belmevelName = rowzL.Attributes.GetNamedItem("belmevelName") != null ?
                                rowzL.Attributes.GetNamedItem("belmevelName").InnerText : "";

                            break;
                        }
                    }
                }
            }

            // The type is set to CARNET whatever the document contains.
            retVal.sertType = "CARNET";

            return retVal;
        }

        /// <summary>
        /// The statistics report template, checked to be a report document (its root element
        /// Report), in memory for the report to load; AppParseException when it is not one.
        /// </summary>
        public System.IO.Stream PrepareStatReport(JalvaTor.Framework.model.CertificateStat stat, string templatePath)
        {
            XmlDocument template = new XmlDocument();
            try
            {
                // Only XmlException is converted. Other load failures, such as a missing file,
                // propagate unchanged.
                template.Load(templatePath);
            }
            catch (XmlException e)
            {
                throw new AppParseException("error_prepare_statreport", e);
            }
            // A document that parses but has another root element is rejected with the same key.
            if (template.DocumentElement.Name != "Report")
            {
                throw new AppParseException("error_prepare_statreport");
            }
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            template.Save(stream);
            // The position is rewound so a reader starts at the beginning. The caller receives the
            // stream and owns it from then on.
            stream.Position = 0;
            return stream;
        }
    }
}
