using System;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;

namespace JalvaTor.Carnet.models
{
    /// <summary>
    /// <para>Адрес</para>
    /// <para>A postal address, with the same parts and sizes as the address of a Holder or a
    /// Representative.</para>
    /// </summary>
    [Class(Table = "ADDRESS", NameType = typeof(Address), Lazy = false)]
    public class Address : AbstractModel
    {
        [XmlIgnore]
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>Страна</summary>
        [XmlAttribute("country")]
        [Property(Column = "COUNTRY", Length = 100)]
        public virtual string Country { get; set; }

        /// <summary>Код страны</summary>
        [XmlAttribute("countryCode")]
        [Property(Column = "COUNTRYCODE", Length = 100)]
        public virtual string CountryCode { get; set; }

        /// <summary>Почтовый индекс</summary>
        [XmlAttribute("zipCode")]
        [Property(Column = "ZIPCODE", Length = 100)]
        public virtual string ZipCode { get; set; }

        /// <summary>Область/регион</summary>
        [XmlAttribute("region")]
        [Property(Column = "REGION", Length = 100)]
        public virtual string Region { get; set; }

        /// <summary>Населенный пункт</summary>
        [XmlAttribute("town")]
        [Property(Column = "TOWN", Length = 100)]
        public virtual string Town { get; set; }

        /// <summary>
        /// Улица, дом (column ADDRESS as in HOLDER; a member cannot carry its class's name).
        /// </summary>
        [XmlAttribute("address")]
        [Property(Column = "ADDRESS", Length = 700)]
        public virtual string AddressLine { get; set; }

        public override string getDescription()
        {
            return "Address id " + Id;
        }
    }
}
