/*
 * Defines the Product entity, which NHibernate maps to the PRODUCT table with lazy loading turned
 * off. It stores a title and an RTF version of that title. The unmapped TitleString property gives
 * a title trimmed for display.
 */
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using System;
using System.Xml.Serialization;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Carnet.manager;
using JalvaTor.Framework.service;

namespace JalvaTor.Carnet.models
{
    [Class(Table = "PRODUCT", NameType = typeof(Product), Lazy = false)]
    public class Product : AbstractModel
    {
        private int id;
        private String title;
        private String titleRtf;

        public Product()
        { }

        /// <summary>
        /// The field is set directly, and Id stays 0 until NHibernate's increment generator assigns
        /// it on save.
        /// </summary>
        public Product(string title)
        {
            this.title = title;
        }

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        /// <summary>
        /// название продукта
        /// </summary>
        [Property(Column = "TITLE")]
        [CriterionElement(Condition.IC)]
        public virtual String Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// The RTF form of the title is stored separately, and nothing here keeps it in step with
        /// Title.
        /// </summary>
        [Property(Column = "TITLERTF")]
        public virtual String TitleRtf
        {
            get { return titleRtf; }
            set { titleRtf = value; }
        }

        /// <summary>
        /// The description holds only the id in parentheses, for example "(7)".
        /// </summary>
        public override String getDescription()
        {
            return "(" + id + ")";
        }


        /// <summary>
        /// This property has no mapping attribute, so it is not persisted. A null or empty title
        /// gives "", and a 60-character title gives its first 50 characters.
        /// </summary>
        public String TitleString
        {
            get { if (!String.IsNullOrEmpty(title)) { if (title.Length <= 50) { return this.title; } else return this.title.Substring(0, 50); } else return ""; }
        }
    }
}
