using System;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.models
{
	/// <summary>
	/// <para>Данные о языках документа Carnet</para>
	/// <para>Languages for a Carnet document data</para>
	/// </summary>
	[Class(Table = "LANGUAGE", NameType = typeof (Language), Lazy = false)]
	public class Language : AbstractModel
	{
		private int id;
		private string title;

		#region Attributes

		/// <summary>
		/// <para>Идентификатор</para>
		/// <para>Identifier</para>
		/// </summary>		
		[Id(0, Name = "Id", TypeType = typeof (int), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// <para>Название языка</para>
		/// <para>The language titles</para>
		/// </summary>
		[Property(Column = "TITLE", Length = 100)]
		[CriterionElement(value = Condition.StringContainsLowerCase)]
		[XmlAttribute("title")]
		public virtual string Title
		{
			get { return title; }
			set { title = value; }
		}

		#endregion

		#region AbstractModel members

		/// <summary>
		/// Before the record is saved, id is 0, so this reads "Language id 0".
		/// </summary>
		public override string getDescription()
		{
			return "Language id " + id;
		}

		#endregion
	}
}
