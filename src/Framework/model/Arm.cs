using System.Collections.Generic;
using JalvaTor.Framework.settings;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// The workstation ("АРМ"): its number in the chamber, its chamber, its current key and its
    /// settings.
    /// </summary>
    [Class(Table = "ARM", NameType = typeof(Arm), Lazy = false)]
    public class Arm : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public int Id { get; set; }

        /// <summary>Number of the workstation in its chamber, from the key.</summary>
        [Property(Column = "IDX")]
        public int Idx { get; set; }

        /// <summary>The program version that last started on this workstation.</summary>
        [Property(Column = "VERSION", Length = 50)]
        public string Version { get; set; }

        [Property(Column = "ARMVERSION", Length = 50)]
        public string ArmVersion { get; set; }

        [Property(Column = "ARMFULLVERSION", Length = 50)]
        public string ArmFullVersion { get; set; }

        [ManyToOne(Column = "BELMEVEL", ClassType = typeof(Belmevel), Lazy = Laziness.False, NotFound = "ignore")]
        public Belmevel Belmevel { get; set; }

        /// <summary>The key the workstation runs with now.</summary>
        [ManyToOne(Column = "ARMICOD", ClassType = typeof(ArmIcod), Lazy = Laziness.False, NotFound = "ignore")]
        public ArmIcod ArmIcod { get; set; }

        /// <summary>Settings stored as XML; ArmManager loads them into ArmSettings.</summary>
        [Property(Column = "SETTINGS", Type = "StringClob")]
        public string SettingsContent { get; set; }

        [Bag(0, Lazy = CollectionLazy.False, Inverse = true, OrderBy = "ID desc")]
        [Key(1, Column = "ARM")]
        [OneToMany(2, ClassType = typeof(ArmSyncInfo))]
        public IList<ArmSyncInfo> ArmSyncInfos { get; set; }

        public ArmSettings ArmSettings { get; set; }

        public Arm()
        {
            ArmSyncInfos = new List<ArmSyncInfo>();
            ArmSettings = new ArmSettings();
        }

        public override string getDescription()
        {
            return Idx.ToString("00");
        }
    }

    /// <summary>The chamber of commerce the workstation belongs to.</summary>
    [Class(Table = "BELMEVEL", NameType = typeof(Belmevel), Lazy = false)]
    public class Belmevel : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public int Id { get; set; }

        [Property(Column = "IDX")]
        public int Idx { get; set; }

        /// <summary>The chamber's code as the key writes it; part of every reference number.</summary>
        [Property(Column = "BELMEVELNR", Length = 20)]
        public string BelmevelNr { get; set; }

        [Property(Column = "TITLE", Length = 300)]
        public string Title { get; set; }

        [Property(Column = "CITY", Length = 100)]
        public string City { get; set; }

        public override string getDescription()
        {
            return BelmevelNr + " " + Title;
        }
    }
}
