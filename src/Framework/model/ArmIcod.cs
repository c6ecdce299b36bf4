/*
 * Maps three kinds of stored record for a workstation. Keys hold the key file's raw bytes, when
 * they were stored and when they expire. The last central change applied is kept with its date,
 * and XML schema files are stored by name. A key's parsed IcodInfo has no column; it is read from
 * the stored bytes the first time it is asked for, or set directly by the code that creates the
 * key.
 */
using System;
using System.IO;
using System.Xml;
using JalvaTor.Framework.util;
using NHibernate.Mapping.Attributes;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// A workstation key as received from the central office: the file's bytes, and what they
    /// say once read.
    /// </summary>
    [Class(Table = "ARMICOD", NameType = typeof(ArmIcod), Lazy = false)]
    public class ArmIcod : AbstractModel
    {
        /// <summary>
        /// Cache behind IcodInfo, which has no column: null until the getter parses Icod or a
        /// caller sets it.
        /// </summary>
        private IcodInfo icodInfo;

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public int Id { get; set; }

        [ManyToOne(Column = "ARM", ClassType = typeof(Arm), Lazy = Laziness.False, NotFound = "ignore")]
        public Arm Arm { get; set; }

        [Property(Column = "ICOD", Type = "BinaryBlob")]
        public byte[] Icod { get; set; }

        [Property(Column = "CREATED")]
        public DateTime Created { get; set; }

        [Property(Column = "KEYEXPIRATION")]
        public DateTime KeyExpiration { get; set; }

        /// <summary>The key's content, read from Icod on first use.</summary>
        public IcodInfo IcodInfo
        {
            get
            {
                // With Icod null the getter returns null and parses nothing; once parsed, later
                // calls reuse the cached result, even if Icod is replaced afterwards.
                if (icodInfo == null && Icod != null)
                {
                    XmlDocument doc = new XmlDocument();
                    // The bytes are loaded as XML exactly as stored; content that is not
                    // well-formed XML makes Load throw.
                    doc.Load(new MemoryStream(Icod));
                    icodInfo = XmlParser.GetIcodInfo(doc);
                }
                return icodInfo;
            }
            set { icodInfo = value; }
        }

        public override string getDescription()
        {
            // Day, month and four-digit year, separated by dots, in that order.
            return KeyExpiration.ToString("dd.MM.yyyy");
        }
    }

    /// <summary>The last change of the central server that this workstation has applied.</summary>
    [Class(Table = "ARMSYNCINFO", NameType = typeof(ArmSyncInfo), Lazy = false)]
    public class ArmSyncInfo : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public int Id { get; set; }

        [ManyToOne(Column = "ARM", ClassType = typeof(Arm), Lazy = Laziness.False, NotFound = "ignore")]
        public Arm Arm { get; set; }

        [Property(Column = "LASTCHANGEID")]
        public int LastChangeId { get; set; }

        [Property(Column = "SYNCDATE")]
        public DateTime SyncDate { get; set; }

        public override string getDescription()
        {
            return LastChangeId.ToString();
        }
    }

    /// <summary>An XML schema of the server's documents, stored encrypted.</summary>
    [Class(Table = "XSDSCHEMA", NameType = typeof(XsdSchema), Lazy = false)]
    public class XsdSchema : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public int Id { get; set; }

        [Property(Column = "FILENAME", Length = 255)]
        public string FileName { get; set; }

        [Property(Column = "FILECONTENT", Type = "BinaryBlob")]
        public byte[] FileContent { get; set; }

        public override string getDescription()
        {
            return FileName;
        }
    }
}
