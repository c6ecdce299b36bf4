/*
 * Holder is a document holder stored in the HOLDER table through NHibernate attributes and written
 * as XML attributes. The constructor sets defaults. Helper members build display text from the
 * stored fields: a shortened title, a full personal name and a one-line address. The string
 * indexer checks one field at a time by key and keeps the message in _lastError, and Error returns
 * that message, so Error describes only the most recent indexer lookup. SetTitle fills an empty
 * Title from the name parts for physical owners, so it should run before "HolderTitle" is
 * validated.
 */
using System;
using System.Linq;
using NHibernate.Mapping.Attributes;
using System.Text.RegularExpressions;
using JalvaTor.Carnet;
using JalvaTor.Framework.model;
using System.Xml.Serialization;
using JalvaTor.Framework;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.models {
    /// <summary>
    /// Представляет держателя документа
    /// </summary>
    [Class(NameType=typeof(Holder), Table = "HOLDER", Lazy = false)]
    public class Holder : AbstractModel {
        /// <summary>
        /// Stores OwnerTypeEnum in the HOLDERTYPE column as its name text, up to 200 characters,
        /// rather than as a number; the HolderType property refers to it through TypeType.
        /// </summary>
        private class HolderTypeType : NHibernate.Type.EnumStringType {
            public HolderTypeType() : base(typeof(OwnerTypeEnum), 200) { }
        }

        /// <summary>
        /// XmlIgnore keeps Id out of the XML output, and the increment generator gives the holder
        /// its next value when it is saved.
        /// </summary>
        [XmlIgnore]
        [Id(Name = "Id",
            Column = "ID",
            TypeType = typeof(int)
            )]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [Property(Column = "HOLDERTYPE", TypeType = typeof(HolderTypeType))]
        [XmlAttribute("holderType")]
        public virtual OwnerTypeEnum HolderType { get; set; }

        /// <summary>
        /// CriterionElement tags Title for criteria queries with the ILIKEANYWHERE condition; the
        /// 500 limit matches the HolderTitle check in the indexer.
        /// </summary>
        [Property(Column = "TITLE", Length = 500)]
        [XmlAttribute("title")]
        [CriterionElement(value = Condition.ILIKEANYWHERE)]
        public virtual string Title {
            get; set;
        }
        [XmlAttribute("firstName")]
        [Property(Column = "FIRSTNAME", Length = 50)]
        public virtual string FirstName {get; set;}

        [Property(Column = "LASTNAME", Length = 50)]
        [XmlAttribute("lastName")]
        public virtual string LastName {
            get; set;
        }

        [XmlAttribute("secondName")]
        [Property(Column = "SECONDNAME", Length = 50)]
        public virtual string SecondName {
            get; set;
        }

        [XmlAttribute("country")]
        [Property(Column = "COUNTRY", Length = 100)]
        public string Country { get; set; }

        [XmlAttribute("countryCode")]
        [Property(Column = "COUNTRYCODE", Length = 100)]
        public string CountryCode { get; set; }

        /// <summary>
        /// Почтовый индекс
        /// </summary>
        [Property(Column = "ZIPCODE", Length = 100)]
        [XmlAttribute("zipCode")]
        public string ZipCode
        {
            get; set;
        }

        /// <summary>
        /// Область/регион
        /// </summary>
        [XmlAttribute("region")]
        [Property(Column = "REGION", Length = 100)]
        public string Region
        {
            get; set;
        }

        [Property(Column = "TOWN", Length = 100)]
        [XmlAttribute("town")]
        public string Town {
            get; set;
        }

        [XmlAttribute("address")]
        [Property(Column = "ADDRESS", Length = 700)]
        public string Address {
            get; set;
        }

        [XmlAttribute("phone")]
        [Property(Column = "PHONE", Length = 100)]
        public string Phone { get; set; }

        [Property(Column = "EMAIL", Length = 100)]
        [XmlAttribute("email")]
        public string Email { get; set; }

        [XmlAttribute("webSite")]
        [Property(Column = "WEBSITE", Length = 100)]
        public string WebSite { get; set; }

        /// <summary>
        /// A new holder starts as a legal owner with the Russian Federation and code RU; values
        /// loaded or deserialized later replace these.
        /// </summary>
        public Holder()
        {
            HolderType = OwnerTypeEnum.LegalOwner;
            Country = "РОССИЙСКАЯ ФЕДЕРАЦИЯ";            
            CountryCode = "RU";
        }

        /// <summary>
        /// An unsaved holder still has the default Id 0, so it gives "Holder id 0".
        /// </summary>
        public override String getDescription() {
            return "Holder id " + Id;
        }

        /// <summary>
        /// Cuts Title to its first 50 characters for display: a 120-character title returns
        /// characters 0 to 49, and null or empty returns "". A title made only of spaces is
        /// returned unchanged.
        /// </summary>
        public string TitleString {
            get {
                    if (!string.IsNullOrEmpty(Title)) {
                        if (Title.Length <= 50)
                            return Title;
                        else
                            return Title.Substring(0, 50);
                    }
                    return "";
            }
        }

        /// <summary>
        /// Joins the non-empty parts in the order last, first, second name with single spaces;
        /// LastName "Ivanov", FirstName null and SecondName "Petrovich" give "Ivanov Petrovich",
        /// and all empty gives "".
        /// </summary>
        public string GetTitlePhysical() {
            return String.Join(" ", new String[] { LastName, FirstName, SecondName }.Where(s => !String.IsNullOrEmpty(s)).ToArray());
        }

        /// <summary>
        /// True only when ZipCode, Region, Town and Address are all null or empty; Country, Phone
        /// and the other contacts are not considered.
        /// </summary>
        public bool IsEmptyAddress() {
            return string.IsNullOrEmpty(this.ZipCode) && string.IsNullOrEmpty(this.Region)
                && string.IsNullOrEmpty(this.Town) && string.IsNullOrEmpty(this.Address);
        }

        /// <summary>
        /// Country is left out of the emptiness test because it is filled by default; otherwise a
        /// holder with no address would still show the country. Town "Tver" and ZipCode "170000"
        /// with the default country give "Tver, 170000" followed by the country name.
        /// </summary>
        public string AddressString
        {
            get
            {
                if (!this.IsEmptyAddress()) { 
                    return String.Join(", ", new string[] {this.Address, this.Town, this.Region, this.ZipCode, this.Country}.Where(s => !string.IsNullOrEmpty(s)).ToArray());
                }
                else
                {
                    return "";
                }
            }
        }
		
		#region interface IDataErrorInfo

        /// <summary>
        /// Private and not mapped, so it is neither persisted nor serialized; it only connects the
        /// indexer to Error.
        /// </summary>
        private string _lastError = "";
        /// <summary>
        /// Выдает значение ошибки валидации данных для колонки
        /// </summary>
        /// <param name="columnName">Представляет название колонки</param>
        /// <returns>Сообщение об ошибке валидации</returns>
        public string this[string columnName]
        {
            get
            {
                // Cleared first so that a valid field or an unknown key does not return a message
                // left from an earlier lookup.
                _lastError = "";
                switch (columnName)
                {
                    // The key is "HolderTitle", not "Title". Null, whitespace-only or longer than
                    // 500 fails, and the message text depends on whether HolderType is
                    // PhysicalOwner.
                    case "HolderTitle":
                        if (String.IsNullOrEmpty(this.Title) || String.IsNullOrEmpty(this.Title.Trim()) || this.Title.Length > 500)
                        {
                            if (this.HolderType.Equals(OwnerTypeEnum.PhysicalOwner))
                            { 
                                _lastError = "Поле наименование физ. лица обязательное поле, не может превышать 500 символов.";
                            }
                            else
                            {
                                _lastError = "Поле наименование юр. лица обязательное поле, не может превышать 500 символов.";   
                            }
                        }
                        break;
                    // Last and first names are required, and limited to 50 characters, only for
                    // physical owners; for other holder types they always pass.
                    case "LastName":
                        if (this.HolderType.Equals(OwnerTypeEnum.PhysicalOwner)
                            && (String.IsNullOrEmpty(this.LastName) || String.IsNullOrEmpty(this.LastName.Trim()) || this.LastName.Length>50))
                            _lastError = "Поле фамилия обязательное поле, не может превышать 50 символов.";
                        break;
                    case "FirstName":
                        if (this.HolderType.Equals(OwnerTypeEnum.PhysicalOwner)
                            && (String.IsNullOrEmpty(this.FirstName) || String.IsNullOrEmpty(this.FirstName.Trim()) || this.FirstName.Length > 50))
                            _lastError = "Поле имя обязательное поле, не может превышать 50 символов.";
                        break;
                    // SecondName is optional; only a non-empty value over 50 characters is
                    // flagged.
                    case "SecondName":
                        if (this.HolderType.Equals(OwnerTypeEnum.PhysicalOwner)
                            && !String.IsNullOrEmpty(this.SecondName) && this.SecondName.Length > 50)
                            _lastError = "Поле отчество не может превышать 50 символов.";
                        break;
                    // Only emptiness is checked; the code is not compared against any list.
                    case "CountryCode":
                        if (String.IsNullOrEmpty(this.CountryCode))
                            _lastError = "Необходимо выбрать страну из справочника.";
                        break;
                    // An empty zip code passes. Otherwise it must be exactly six digits: "123456"
                    // passes, while "12345" and "12345a" fail. A value longer than 6 characters
                    // fails before the regex runs.
                    case "ZipCode":
                        if (!String.IsNullOrEmpty(this.ZipCode) && (this.ZipCode.Length > 6 ||
                            Regex.Matches(this.ZipCode, @"^\d{6}$", RegexOptions.Singleline).Count != 1))
                            _lastError = "Поле почтовый индекс должно состоящее из 6 цифр.";
                        break;
                    // These limits repeat the column lengths given in the mapping attributes
                    // above.
                    case "Region":
                        if (!String.IsNullOrEmpty(this.Region) && this.Region.Length>100)
                            _lastError = "Поле регион не может превышать 100 символов.";
                        break;
                    case "Town":
                        if (!String.IsNullOrEmpty(this.Town) && this.Town.Length > 100)
                            _lastError = "Поле населенный пункт не может превышать 100 символов.";
                        break;
                    case "Address":
                        if (!String.IsNullOrEmpty(this.Address) && this.Address.Length > 700)
                            _lastError = "Поле адрес не может превышать 700 символов.";
                        break;
                    case "Phone":
                        if (!String.IsNullOrEmpty(this.Phone) && this.Phone.Length > 100)
                            _lastError = "Поле телефон не может превышать 100 символов.";
                        break;
                    case "Email":
                        if (!String.IsNullOrEmpty(this.Email) && this.Email.Length > 100)
                            _lastError = "Поле e-mail не может превышать 100 символов.";
                        break;
                    case "WebSite":
                        if (!String.IsNullOrEmpty(this.WebSite) && this.WebSite.Length > 100)
                            _lastError = "Поле адрес веб-сайта не может превышать 100 символов.";
                        break;
                    // Any key not listed, including the other property names, is treated as valid.
                    default:
                        _lastError = "";
                        break;
                }

                return _lastError; 
            }
        }

        /// <summary>
        /// Выдает сообщение об ошибке для эземпляра
        /// </summary>
        public string Error
        {
            // Empty before any indexer lookup, and afterwards it reflects only the field checked
            // last, not the whole holder.
            get { return this._lastError; }
        }

        public void SetTitle()
        {
            // Runs only for physical owners with a null or empty Title, using the same join as
            // GetTitlePhysical; an existing or whitespace-only title is kept.
            if (this.HolderType.Equals(OwnerTypeEnum.PhysicalOwner) && string.IsNullOrEmpty(Title))
                this.Title = String.Join(" ", new String[] { LastName, FirstName, SecondName }.Where(s => !String.IsNullOrEmpty(s)).ToArray());	
        }
		#endregion
	}
}
