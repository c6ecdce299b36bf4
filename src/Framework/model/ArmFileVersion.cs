/*
 * Stores, per workstation and file name, the version number of a central-server file the
 * workstation holds. It also provides a singleton manager that looks that record up by the
 * workstation's Id and the file's name. The manager builds on OrmModelManager and names
 * ArmFileVersion as the model class it handles.
 */
using System;
using System.Collections.Generic;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>The version of a central-server file (reference list) this workstation holds.</summary>
    [Class(Table = "ARMFILEVERSION", NameType = typeof(ArmFileVersion), Lazy = false)]
    public class ArmFileVersion : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public int Id { get; set; }

        [ManyToOne(Column = "ARM", ClassType = typeof(Arm), Lazy = Laziness.False, NotFound = "ignore")]
        public Arm Arm { get; set; }

        [Property(Column = "FILENAME", Length = 255)]
        public string FileName { get; set; }

        [Property(Column = "VERSION")]
        public int Version { get; set; }

        /// <summary>
        /// For example, FileName "a.xml" with Version 3 gives "a.xml 3".
        /// </summary>
        public override string getDescription()
        {
            return FileName + " " + Version;
        }
    }
}

namespace JalvaTor.Framework.manager
{
    using JalvaTor.Framework.model;

    public interface IArmFileVersionManager : IModelManager<ArmFileVersion>
    {
        ArmFileVersion GetArmFileVersion(Arm arm, string fileName);
    }

    public class ArmFileVersionManager : OrmModelManager<ArmFileVersion>, IArmFileVersionManager
    {
        /// <summary>
        /// Created once with the type, so every caller of Instance shares the same manager.
        /// </summary>
        private static readonly ArmFileVersionManager instance = new ArmFileVersionManager();

        public static ArmFileVersionManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Tells the base manager which mapped class it handles.
        /// </summary>
        public override Type getModelClass()
        {
            return typeof(ArmFileVersion);
        }

        /// <summary>The workstation's record of that file, or null when it has none.</summary>
        public ArmFileVersion GetArmFileVersion(Arm arm, string fileName)
        {
            // arm must not be null, since its Id is read to bind the query.
            return FindFirst("from ArmFileVersion v where v.Arm.Id = :armId and v.FileName = :fileName",
                "armId", arm.Id, "fileName", fileName);
        }
    }
}
