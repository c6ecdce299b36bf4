/*
 * Maps a usage record to the USAGE table through NHibernate attributes and to XML through
 * XmlSerializer attributes, where only the title is exported. Ids come from NHibernate's increment
 * generator. Title filters use a starts-with condition, and TitleString gives a display form of
 * the title. UsageItem adds an idx attribute for use in indexed XML lists.
 */
using System;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Carnet.manager;
using NHibernate.Mapping.Attributes;
using System.Xml.Serialization;
using System.Xml;

namespace JalvaTor.Carnet.models
{
    [ManagerClass(manager = typeof(UsageManager))]
    [Class(NameType = typeof(Usage), Table = "USAGE", Lazy = false)]
    public class Usage : Framework.model.AbstractModel
    {
        [Generator(1, Class = "increment")]
        [Id(0, TypeType = typeof(Int32), Name = "Id", Column = "ID")]
        [XmlIgnore]
        public virtual Int32 Id { get; set; }

        [Property(0, Column = "TITLE", Length = 300)]
        [CriterionElement(value = Condition.starts)]
        [XmlAttribute("title")]
        public virtual String Title { get; set; }

        /// <summary>
        /// The formatted (RTF) text of the title, edited in FrmUsage; Title keeps the plain text.
        /// Not exported to XML.
        /// </summary>
        [Property(0, Column = "TITLERTF", Type = "StringClob")]
        [XmlIgnore]
        public virtual String TitleRtf { get; set; }

        public override string getDescription()
        {
            return "Usage id " + Id;
        }

        public String TitleString
        {
            get 
            {
                // A null or empty Title gives an empty string. A longer title is cut to its first
                // 50 characters, so a 70-character title returns characters 0 to 49.
                if ((Title == null) || (Title == ""))
                    return "";
                if (Title.Length > 50)
                    return Title.Substring(0, 50);
                return Title;
            } 
        }
    }

    /// <summary>
    /// Inherits every mapping and XML attribute of Usage. Its Idx property has no NHibernate
    /// attribute, so it lives only in memory and in XML.
    /// </summary>
    public class UsageItem : Usage
    {
        [XmlAttribute("idx")]
        public Int32 Idx { get; set; }
    }
}
