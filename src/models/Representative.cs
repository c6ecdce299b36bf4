/*
 * Holds the saved record of an owner's representative, mapped to the REPRESENTATIVE table through
 * NHibernate attributes and to XML attributes for serialization. A new instance defaults to a
 * physical owner with a preset country name and the code RU, while the copy constructor takes its
 * data fields from a RepresentativeItem. The string indexer validates one named field at a time
 * and stores the result in _lastError, which Error then returns. The TitleString and AddressString
 * keys run several field checks through the same indexer and join their messages.
 * RepresentativeItem extends the record with an index and attached-file fields and exposes the
 * validation through IDataErrorInfo.
 */
using System;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using NHibernate.Type;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;

namespace JalvaTor.Carnet.models
{
	/// <summary>
	/// <para>Представитель владельца</para>
	/// <para>Representative of the Owner</para>
	/// </summary>
	[Class(Table = "REPRESENTATIVE", NameType = typeof (Representative), Lazy = false)]
	public class Representative : AbstractModel
	{
		#region Operations
		/// <summary>
		/// Shared by the indexer and Error: each indexer read overwrites it, so Error reports only
		/// the most recently checked key, and the composite keys reuse it as scratch space while
		/// they call the indexer for other fields.
		/// </summary>
		private string _lastError = "";

		public Representative()
		{
			// Defaults for a new representative: a physical owner with the country name and its
			// code RU preset, so the CountryCode check passes from the start.
			RepresentativeType = OwnerTypeEnum.PhysicalOwner;
			Country = "РОССИЙСКАЯ ФЕДЕРАЦИЯ";
			CountryCode = "RU";
		}

		/// <summary>
		/// Copies the data fields from the item but not Id or the item's file fields, so Id keeps
		/// its default 0. The parameterless constructor's defaults are not applied here, so a null
		/// Country on the item stays null, and a null item throws NullReferenceException.
		/// </summary>
		public Representative(RepresentativeItem representativeItem)
		{
			Title = representativeItem.Title;
			FirstName = representativeItem.FirstName;
			LastName = representativeItem.LastName;
			SecondName = representativeItem.SecondName;
			Country = representativeItem.Country;
			CountryCode = representativeItem.CountryCode;
			ZipCode = representativeItem.ZipCode;
			Region = representativeItem.Region;
			Town = representativeItem.Town;
			Address = representativeItem.Address;
			Phone = representativeItem.Phone;
            Email = representativeItem.Email;
			WebSite = representativeItem.WebSite;
			RepresentativeType = representativeItem.RepresentativeType;
		}

		#endregion

		#region Attributes

		/// <summary>
		/// NHibernate's increment generator assigns the value one above the highest ID in the
		/// table, and XmlIgnore keeps this database key out of the XML form.
		/// </summary>
		[Id(0, Name = "Id", TypeType = typeof (int), Column = "ID")]
		[Generator(1, Class = "increment")]
		[XmlIgnore]
		public virtual int Id { get; set; }

        /// <summary>
        /// Stored through RepresentativeTypeType, so the column holds the enum member's name as
        /// text rather than its number.
        /// </summary>
        [Property(Column = "REPRESENTATIVETYPE", TypeType = typeof(RepresentativeTypeType))]
		[XmlAttribute("representativeType")]
		public OwnerTypeEnum RepresentativeType { get; set; }

		private class RepresentativeTypeType : EnumStringType
		{
			/// <summary>
			/// EnumStringType maps OwnerTypeEnum to a string column of length 200.
			/// </summary>
			public RepresentativeTypeType() : base(typeof(OwnerTypeEnum), 200)
			{
			}
		}

		/// <summary>
		/// <para>Наименование</para>
		/// <para>Title</para>
		/// </summary>
		[Property(Column = "TITLE", Length = 500), XmlAttribute("title")]
		public string Title { get; set; }

		/// <summary>
		/// <para>Имя</para>
		/// <para>First Name</para>
		/// </summary>		
		[Property(Column = "FIRSTNAME", Length = 50), XmlAttribute("firstName")]
		public string FirstName { get; set; }

		/// <summary>
		/// <para>Фамилия</para>
		/// <para>Last Name</para>
		/// </summary>		
		[Property(Column = "LASTNAME", Length = 50), XmlAttribute("lastName")]
		public string LastName { get; set; }

		/// <summary>
		/// <para>Отчество</para>
		/// <para>Second Name</para>
		/// </summary>		
		[Property(Column = "SECONDNAME", Length = 50), XmlAttribute("secondName")]
		public string SecondName { get; set; }

		/// <summary>
		/// <para>Страна</para>
		/// <para>Country</para>
		/// </summary>		
		[Property(Column = "COUNTRY", Length = 100), XmlAttribute("country")]
		public string Country { get; set; }

        /// <summary>
        /// <para>Код страны</para>
        /// <para>Country code</para>
        /// </summary>		
        [Property(Column = "COUNTRYCODE", Length = 100), XmlAttribute("countryCode")]
        public string CountryCode { get; set; }

		/// <summary>
		/// <para>Почтовый индекс</para>
		/// <para>Postal code</para>
		/// </summary>		
		[Property(Column = "ZIPCODE", Length = 100), XmlAttribute("zipCode")]
		public string ZipCode { get; set; }

		/// <summary>
		/// <para>Регион</para>
		/// <para>Region</para>
		/// </summary>		
		[Property(Column = "REGION", Length = 100), XmlAttribute("region")]
		public string Region { get; set; }

		/// <summary>
		/// <para>Населенный пункт</para>
		/// <para>Town</para>
		/// </summary>		
		[Property(Column = "TOWN", Length = 100), XmlAttribute("town")]
		public string Town { get; set; }

		/// <summary>
		/// <para>Адрес</para>
		/// <para>Address</para>
		/// </summary>		
		[Property(Column = "ADDRESS", Length = 700), XmlAttribute("address")]
		public string Address { get; set; }

		/// <summary>
		/// <para>Телефон</para>
		/// <para>Phone</para>
		/// </summary>		
		[Property(Column = "PHONE", Length = 100), XmlAttribute("phone")]
		public string Phone { get; set; }

		/// <summary>
		/// <para>E-mail</para>
		/// <para>E-mail</para>
		/// </summary>		
		[Property(Column = "EMAIL", Length = 100), XmlAttribute("email")]
		public string Email { get; set; }

		/// <summary>
		/// <para>Адрес веб-сайта</para>
		/// <para>Web site</para>
		/// </summary>		
		[Property(Column = "WEBSITE", Length = 100), XmlAttribute("webSite")]
		public string WebSite { get; set; }

		#endregion

		#region AbstractModel members

		public override string getDescription()
		{
			return "Representative";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Title cut to its first 50 characters, so a 60-character title yields characters 0 to 49.
		/// A null or empty Title gives an empty string, never null.
		/// </summary>
		public string TitleString
		{
			get
			{
				if (!string.IsNullOrEmpty(Title))
				{
					return Title.Length > 50 ? Title.Substring(0, 50) : Title;
				}
				return "";
			}
		}

		public string AddressString
		{
			get
			{
				// Parts are joined in the order address, town, region, zip code, country, and null
				// or empty parts are skipped. For example, Address "Main St 1", an empty Town,
				// Region "R" and ZipCode "101000" give "Main St 1, R, 101000, " followed by the
				// country. A record that has only a country yields an empty string.
				if (!IsEmptyAddress())
					return String.Join(", ", new[] { Address, Town, Region, ZipCode, Country }.Where(s => !String.IsNullOrEmpty(s)).ToArray());
				return "";
			}
		}

		#endregion

        /// <summary>
        /// True when zip code, region, town and address are all null or empty; Country and
        /// CountryCode are not considered.
        /// </summary>
        public bool IsEmptyAddress()
        {
            return string.IsNullOrEmpty(ZipCode) && string.IsNullOrEmpty(Region) && string.IsNullOrEmpty(Town) && string.IsNullOrEmpty(Address);
        }

		#region IDataErrorInfo members

		/// <summary>
		/// Validates the property named by columnName and returns its message, or an empty string
		/// when the value is valid or the name is unknown. The required fields LastName, FirstName
		/// and Title fail on null, empty or whitespace-only text. The optional fields fail only
		/// when too long, so null passes.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				// Cleared first so that a valid field does not leave a stale message from an
				// earlier read in Error.
				_lastError = "";
				switch (columnName)
				{
					case "LastName":
                        if (string.IsNullOrEmpty(LastName) || string.IsNullOrEmpty(LastName.Trim()) || LastName.Length > 50)
                            _lastError = "Поле фамилия обязательное поле, не может превышать 50 символов.";
						break;
					case "FirstName":
						if (string.IsNullOrEmpty(FirstName) || string.IsNullOrEmpty(FirstName.Trim()) || FirstName.Length > 50)
							_lastError = "Поле имя обязательное поле, не может превышать 50 символов.";
						break;
					case "SecondName":
						if (!string.IsNullOrEmpty(SecondName) && SecondName.Length > 50)
							_lastError = "Поле отчество не может превышать 50 символов.";
						break;
					case "CountryCode":
                        if (string.IsNullOrEmpty(CountryCode))
                            _lastError = "Необходимо выбрать страну из справочника.";
						break;
					case "ZipCode":
                        // A non-empty zip code must be exactly six digits: "12345" and "1234567"
                        // both fail, while null or empty passes because the field is optional.
                        if (!string.IsNullOrEmpty(ZipCode) && (ZipCode.Length > 6
                            || System.Text.RegularExpressions.Regex.Matches(ZipCode,
                                    @"^\d{6}$",
                                    System.Text.RegularExpressions.RegexOptions.Singleline)
                                   .Count != 1))
                        {
                            _lastError = "Поле почтовый индекс должно состоящее из 6 цифр.";
                        }
                        break;
					case "Region":
						if (!string.IsNullOrEmpty(Region) && Region.Length > 100)
							_lastError = "Поле регион не может превышать 100 символов.";
						break;
					case "Town":
						if (!string.IsNullOrEmpty(Town) && Town.Length > 100)
							_lastError = "Поле населенный пункт не может превышать 100 символов.";
						break;
					case "Address":
						if (!string.IsNullOrEmpty(Address) && Address.Length > 700)
							_lastError = "Поле адрес не может превышать 700 символов.";
						break;
					case "Phone":
						if (!string.IsNullOrEmpty(Phone) && Phone.Length > 100)
							_lastError = "Поле телефон не может превышать 100 символов.";
						break;
					case "Email":
						if (!string.IsNullOrEmpty(Email) && Email.Length > 100)
							_lastError = "Поле e-mail не может превышать 100 символов.";
						break;
					case "WebSite":
						if (!string.IsNullOrEmpty(WebSite) && WebSite.Length > 100)
							_lastError = "Поле адрес веб-сайта не может превышать 100 символов.";
						break;
                    case "Title":
                        if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Title.Trim()) || Title.Length > 500)
                            _lastError = "Поле наименование обязательное поле, не может превышать 500 символов.";
                        break;
                    case "AddressString":
                        List<string> errors = new List<string>();

                        // Runs the checks for every contact field, including Phone, Email and
                        // WebSite as well as the address parts, and collects each non-empty
                        // message in order.
                        _lastError = this["CountryCode"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }
                        _lastError = this["ZipCode"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }
                        _lastError = this["Region"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }
                        _lastError = this["Town"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }
                        _lastError = this["Address"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }
                        _lastError = this["Phone"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }
                        _lastError = this["Email"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }
                        _lastError = this["WebSite"];
                        if (!string.IsNullOrEmpty(_lastError))
                        {
                            errors.Add(_lastError);
                        }

                        // Each sub-check re-enters the indexer and overwrites _lastError. With no
                        // errors, it holds the empty result of the WebSite check, so the key
                        // reports valid. Otherwise it is replaced by all the messages joined with
                        // newlines.
                        if (errors.Count > 0)
                            _lastError = string.Join(Environment.NewLine, errors.ToArray());
                        break;
                    case "TitleString":
                        List<string> titleErrors = new List<string>();

                        // Which checks apply depends on the owner type: a physical owner is judged
                        // on the three name parts, and any other type on Title alone. This matches
                        // SetTitle, which builds Title from the name parts only for physical
                        // owners.
                        if (RepresentativeType.Equals(OwnerTypeEnum.PhysicalOwner))
                        {
                            _lastError = this["LastName"];
                            if (!string.IsNullOrEmpty(_lastError))
                            {
                                titleErrors.Add(_lastError);
                            }
                            _lastError = this["FirstName"];
                            if (!string.IsNullOrEmpty(_lastError))
                            {
                                titleErrors.Add(_lastError);
                            }
                            _lastError = this["SecondName"];
                            if (!string.IsNullOrEmpty(_lastError))
                            {
                                titleErrors.Add(_lastError);
                            }
                        }
                        else
                        {
                            _lastError = this["Title"];
                            if (!string.IsNullOrEmpty(_lastError))
                            {
                                titleErrors.Add(_lastError);
                            }
                        }

                        // As with AddressString, no errors leaves the empty result of the last
                        // sub-check in _lastError, and one or more errors replace it with the
                        // joined messages.
                        if (titleErrors.Count > 0)
                            _lastError = string.Join(Environment.NewLine, titleErrors.ToArray());
                        break;
                    default:
                        _lastError = "";
                        break;
                }
				return _lastError;
			}
		}

		/// <summary>
		/// Returns whatever the last indexer read produced, not a summary of the whole object; it
		/// starts empty.
		/// </summary>
		public string Error
		{
			get { return _lastError; }
		}

		#endregion

        /// <summary>
        /// Fills Title only for a physical owner whose Title is null or empty; for example,
        /// LastName "A", FirstName "B" and an empty SecondName give "A B". An existing Title is
        /// never replaced, so a later name change leaves it as it was until it is cleared.
        /// </summary>
        public void SetTitle()
        {
            //Need to set title for Physical owners in GUI list of representatives
            if (RepresentativeType.Equals(OwnerTypeEnum.PhysicalOwner) && string.IsNullOrEmpty(Title))
            {
                Title = String.Join(" ", new[] { LastName, FirstName, SecondName }.Where(s => !String.IsNullOrEmpty(s)).ToArray());
            }
        }
	}

	/// <summary>
	/// Adds a position index and attached-file data to a representative. The IDataErrorInfo members
	/// are met by the indexer and Error inherited from Representative.
	/// </summary>
	public class RepresentativeItem : Representative, IDataErrorInfo
	{
		[XmlAttribute("idx")]
		public int Idx { get; set; }

		[XmlAttribute("fileName")]
		public string FileName { get; set; }

		[XmlAttribute("fileSize")]
		public double FileSize { get; set; }

		[XmlAttribute("fileId")]
		public string FileId { get; set; }

		/// <summary>
		/// FileOperation and FilePath are left out of XML, so of the members added here, only Idx,
		/// FileName, FileSize and FileId are serialized.
		/// </summary>
		[XmlIgnore]
		public FileOperationEnum? FileOperation { get; set; }

		[XmlIgnore]
		public string FilePath { get; set; }

		/// <summary>
		/// Hides the base Clone and clears the file size, id, name and path on the copy, so the
		/// copy does not point at the original's file. FileOperation and Idx are not touched here.
		/// The cast throws InvalidCastException if the base Clone returns an object that is not a
		/// RepresentativeItem.
		/// </summary>
		public new RepresentativeItem Clone()
		{
			RepresentativeItem representativeItem = (RepresentativeItem)base.Clone();

			representativeItem.FileSize = 0;
			representativeItem.FileId = string.Empty;
			representativeItem.FileName = string.Empty;
			representativeItem.FilePath = string.Empty;

			return representativeItem;
		}
	}
}
