using System;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Carnet.manager;

namespace JalvaTor.Carnet.models
{
    /// <summary>
    /// <para>Валюта</para>
    /// <para>Currency of the carnet's declared value: the code the certificate stores
    /// (Certificate.Currency) and the name used in the sum text.</para>
    /// The list is a reference kept up to date from the central server through CurrencyManager.
    /// </summary>
    [ManagerClass(manager = typeof(CurrencyManager))]
    [Class(Table = "CURRENCY", NameType = typeof(Currency), Lazy = false)]
    public class Currency : AbstractModel
    {
        /// <summary>
        /// Not exported to XML. The increment generator takes the next value from the table's
        /// current maximum id.
        /// </summary>
        [XmlIgnore]
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>
        /// <para>Буквенный код ISO 4217 (RUB, EUR, USD)</para>
        /// </summary>
        [XmlAttribute("code")]
        [Property(Column = "CODE", Length = 3)]
        [CriterionElement(Condition.C)]
        public virtual string Code { get; set; }

        /// <summary>
        /// <para>Название валюты (as written in the sum text, e.g. "euro")</para>
        /// </summary>
        [XmlAttribute("title")]
        [Property(Column = "TITLE", Length = 100)]
        [CriterionElement(Condition.IC)]
        public virtual string Title { get; set; }

        public override string getDescription()
        {
            return "Currency id " + Id;
        }
    }
}
