/*
 * Defines the Country entity, which NHibernate attributes map to the COUNTRY table with lazy
 * loading turned off. XML attributes let it be serialized by title, code and English title. The
 * ManagerClass attribute links it to CountryManager.
 */
using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Carnet.manager;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using System.Xml.Serialization;


namespace JalvaTor.Carnet.models
{
    /// <summary>
	/// Countries model entity.
	/// </summary>
	/// <remarks>
	/// Represent an COUNTRY.
	/// </remarks>
	///
	[ManagerClass(manager = typeof(CountryManager))]
    [Class(Table = "COUNTRY", NameType = typeof(Country), Lazy = false)]
    public class Country : AbstractModel
    {
		/// <summary>
		/// Id is left out of the XML. The increment generator assigns max(ID)+1 when a new row is
		/// inserted.
		/// </summary>
		[XmlIgnore]
		[Id(0, TypeType = typeof (int), Name = "Id", Column="ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id {get; set; }

		[XmlAttribute("title")]
		[Property(Column="TITLE", Length = 100)]
		[CriterionElement(Condition.IC)]
		public virtual String Title { get; set; }

		/// <summary>
		/// The CODE column holds at most two characters.
		/// </summary>
		[XmlAttribute("code")]
		[Property(Column="CODE", Length = 2)]
		[CriterionElement(Condition.C)]
		public virtual String Code { get; set; }

		[XmlAttribute("titleEn")]
		[Property(Column="TITLEEN", Length = 100)]
		[CriterionElement(Condition.IC)]
		public virtual String TitleEn {get; set; }

		/// <summary>
		/// The description contains only the id, for example "Country id 12".
		/// </summary>
		public override String getDescription()
		{
			return "Country id " + Id;
		}

	}
}
