using System;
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
    }

    /// <summary>Reads the documents of the central office.</summary>
    public interface IXmlParser
    {
        PojoClasses.IcodInfo GetIcodInfo(XmlDocument doc);
    }
}
