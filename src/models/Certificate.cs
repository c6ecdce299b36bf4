using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Carnet.util.enumerations;

namespace JalvaTor.Carnet.models
{
    /// <summary>
    /// <para>Карнет АТА</para>
    /// <para>An ATA carnet ("certificate") of this workstation.</para>
    /// Only the scalar columns the list, the searches and the managers use are mapped to
    /// CERTIFICATE. The whole certificate (holder, representatives, usages, countries, goods) is
    /// kept as XML in <see cref="XmlContent"/>: CertificateManager rebuilds it with
    /// XmlBuilder.BuildCertificate on every update, and XmlParser.DeserializeCertificate reads it
    /// back. Everything written to that XML is therefore a public read/write member with an Xml*
    /// attribute, and the members that are only for the database or the screen are
    /// [XmlIgnore].
    /// </summary>
    [XmlRoot("certificate")]
    [Class(Table = "CERTIFICATE", NameType = typeof(Certificate), Lazy = false)]
    public class Certificate : AbstractModel, IDataErrorInfo
    {
        /// <summary>Font size used when none is stored (the editor's default, 10 pt).</summary>
        public const string DEFAULT_FONT_SIZE = "10";

        /// <summary>Layout of the dates written into the XML (sortable, no time zone).</summary>
        private const string XmlDateFormat = "yyyy-MM-dd'T'HH:mm:ss";

        /// <summary>Layout of the return date sent to the central server in the return step.</summary>
        private const string ReturnedCertFormat = "dd.MM.yyyy";

        /// <summary>Maximum length of <see cref="RepresentativeString"/> (its column).</summary>
        private const int RepresentativeStringLength = 1000;

        /// <summary>
        /// A new certificate is a draft (status New) with today's issue date, the longest validity
        /// the issue checks accept (one year less a day), a new blank number (the GUID the central
        /// server knows the carnet by), an empty holder, empty lists and the default font sizes.
        /// Loading from the database or from XML overwrites these values.
        /// </summary>
        public Certificate()
        {
            Status = (int)CertificateStatus.New;
            Sync = 0;
            Created = DateTime.Now;
            Issued = DateTime.Today;
            Expiration = Issued.AddYears(1).AddDays(-1);
            BlankNo = Guid.NewGuid().ToString();

            HolderItem = new Holder();
            Items = new List<CertificateItem>();
            Representatives = new List<RepresentativeItem>();
            Usages = new List<UsageItem>();
            Countries = new List<CountryItem>();

            FSize1 = DEFAULT_FONT_SIZE;
            FSize2 = DEFAULT_FONT_SIZE;
            FSize3 = DEFAULT_FONT_SIZE;
            FSize4 = DEFAULT_FONT_SIZE;
        }

        #region Mapped: identity and state

        /// <summary>
        /// Written to the XML too, so a certificate read back from its XML keeps its row.
        /// </summary>
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        [XmlAttribute("id")]
        public virtual int Id { get; set; }

        /// <summary>
        /// Код статуса (see <see cref="CertificateStatus"/>): 12 new, 7 issued, 8 spoiled, ...
        /// </summary>
        [Property(Column = "STATUS", NotNull = true)]
        [XmlAttribute("status")]
        public virtual int Status { get; set; }

        /// <summary>The status code as the enum.</summary>
        [XmlIgnore]
        public CertificateStatus CertificateStatus
        {
            get { return ExtentionCertificateStatus.GetStatusByValue(Status); }
            set { Status = (int)value; }
        }

        /// <summary>
        /// 0: changed since the last synchronisation (to be sent); 1: sent to the central server.
        /// </summary>
        [Property(Column = "SYNC", NotNull = true)]
        [XmlIgnore]
        public virtual int Sync { get; set; }

        /// <summary>
        /// The whole certificate as XML (XmlBuilder.BuildCertificate). Never part of the XML
        /// itself.
        /// </summary>
        [Property(Column = "XMLCONTENT", Type = "StringClob")]
        [XmlIgnore]
        public virtual string XmlContent { get; set; }

        /// <summary>The workstation the certificate belongs to.</summary>
        [ManyToOne(Column = "ARM", ClassType = typeof(Arm), Lazy = Laziness.False, NotFound = "ignore")]
        [XmlIgnore]
        public virtual Arm Arm { get; set; }

        #endregion

        #region Mapped: numbers

        /// <summary>
        /// Регистрационный номер "RU/&lt;BelmevelNr&gt;/&lt;yy&gt;/&lt;nnnn&gt;".
        /// </summary>
        [Property(Column = "REFERENCENO", Length = 50)]
        [XmlAttribute("referenceNo")]
        public virtual string ReferenceNo { get; set; }

        /// <summary>
        /// Номер бланка: the GUID the central server identifies the carnet by.
        /// </summary>
        [Property(Column = "BLANKNO", Length = 50)]
        [XmlAttribute("blankNo")]
        public virtual string BlankNo { get; set; }

        /// <summary>
        /// The fixed part of <see cref="ReferenceNo"/> up to and including its last '/'
        /// ("RU/AB/24/" of "RU/AB/24/0007"); "" when there is no '/'.
        /// </summary>
        [XmlIgnore]
        public string RefNoBelmevelY
        {
            get
            {
                if (string.IsNullOrEmpty(ReferenceNo))
                    return "";
                int idx = ReferenceNo.LastIndexOf('/');
                return idx < 0 ? "" : ReferenceNo.Substring(0, idx + 1);
            }
        }

        /// <summary>
        /// The sequence number after the last '/' of <see cref="ReferenceNo"/> ("0007"); the
        /// whole number when it has no '/'.
        /// </summary>
        [XmlIgnore]
        public string RefNoNr
        {
            get
            {
                if (string.IsNullOrEmpty(ReferenceNo))
                    return "";
                int idx = ReferenceNo.LastIndexOf('/');
                return idx < 0 ? ReferenceNo : ReferenceNo.Substring(idx + 1);
            }
        }

        /// <summary>Номер карнета, дубликатом которого является этот.</summary>
        [Property(Column = "DUPLICATEFOR", Length = 50)]
        [XmlAttribute("duplicateFor")]
        public virtual string DuplicateFor { get; set; }

        /// <summary>Номер дубликата, выданного взамен этого карнета.</summary>
        [Property(Column = "HASDUPLICATE", Length = 50)]
        [XmlAttribute("hasDuplicate")]
        public virtual string HasDuplicate { get; set; }

        #endregion

        #region Mapped: dates

        /// <summary>
        /// Created, and set again when the carnet is issued (column CREATEDMODIFIED). The
        /// reference number sequence restarts each calendar year of this date.
        /// </summary>
        [Property(Column = "CREATEDMODIFIED")]
        [XmlIgnore]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// The same column as <see cref="Created"/>, under the name the list's grid binds and
        /// sorts by; read-only for NHibernate (Created writes the column).
        /// </summary>
        [Property(Column = "CREATEDMODIFIED", Insert = false, Update = false)]
        [XmlIgnore]
        public virtual DateTime CreatedModified
        {
            get { return Created; }
            set { }
        }

        /// <summary>Дата выдачи.</summary>
        [Property(Column = "ISSUED")]
        [XmlIgnore]
        public virtual DateTime Issued { get; set; }

        /// <summary>Действителен до.</summary>
        [Property(Column = "EXPIRATION")]
        [XmlIgnore]
        public virtual DateTime Expiration { get; set; }

        /// <summary>When the status was last changed by hand (spoiled...); null if never.</summary>
        [Property(Column = "MODIFIED")]
        [XmlIgnore]
        public virtual DateTime? Modified { get; set; }

        /// <summary>Дата возврата; null while the carnet has not been returned.</summary>
        [Property(Column = "RETURNED")]
        [XmlIgnore]
        public virtual DateTime? Returned { get; set; }

        /// <summary>
        /// The return date as the central server's return step takes it ("dd.MM.yyyy"); "" when
        /// not returned.
        /// </summary>
        [XmlIgnore]
        public string ReturnedCert
        {
            get { return Returned.HasValue ? Returned.Value.ToString(ReturnedCertFormat, CultureInfo.InvariantCulture) : ""; }
        }

        #endregion

        #region Mapped: experts and comments

        /// <summary>Login of the expert who made the certificate ("my certificates" filter).</summary>
        [Property(Column = "EXPERT", Length = 50)]
        [XmlAttribute("expert")]
        public virtual string Expert { get; set; }

        /// <summary>Login of the expert who issued it.</summary>
        [Property(Column = "ISSUEEXPERT", Length = 50)]
        [XmlAttribute("issueExpert")]
        public virtual string IssueExpert { get; set; }

        /// <summary>Comment given when it was issued.</summary>
        [Property(Column = "COMMENT", Length = 1000)]
        [XmlElement("comment")]
        public virtual string Comment { get; set; }

        /// <summary>Login of the expert who last changed its status by hand.</summary>
        [Property(Column = "MODIFIEREXPERT", Length = 50)]
        [XmlAttribute("modifierExpert")]
        public virtual string ModifierExpert { get; set; }

        /// <summary>Comment given with that change.</summary>
        [Property(Column = "MODIFICATIONCOMMENT", Length = 1000)]
        [XmlElement("modificationComment")]
        public virtual string ModificationComment { get; set; }

        /// <summary>Login of the expert who recorded the return.</summary>
        [Property(Column = "RETURNEXPERT", Length = 50)]
        [XmlAttribute("returnExpert")]
        public virtual string ReturnExpert { get; set; }

        /// <summary>Comment given with the return.</summary>
        [Property(Column = "RETURNCOMMENT", Length = 1000)]
        [XmlElement("returnComment")]
        public virtual string ReturnComment { get; set; }

        #endregion

        #region Mapped: texts shown in the list and searched

        /// <summary>
        /// Держатель: the holder's name as shown (rebuilt from <see cref="HolderItem"/> by
        /// <see cref="SetHolderString"/>).
        /// </summary>
        [Property(Column = "HOLDERSTRING", Length = 500)]
        [XmlElement("holderString")]
        public virtual string HolderString { get; set; }

        /// <summary>
        /// Представители: the representatives' names joined with "; " (rebuilt by
        /// <see cref="SetRepresentativeString"/>).
        /// </summary>
        [Property(Column = "REPRESENTATIVESTRING", Length = RepresentativeStringLength)]
        [XmlElement("representativeString")]
        public virtual string RepresentativeString { get; set; }

        /// <summary>
        /// Exporter, for the statistics' exporter filter: the holder's name, set with
        /// <see cref="HolderString"/>.
        /// </summary>
        [Property(Column = "SENDER", Length = 500)]
        [XmlElement("sender")]
        public virtual string Sender { get; set; }

        /// <summary>Код валюты стоимости (ISO 4217, e.g. "EUR"), chosen from the Currency list.</summary>
        [Property(Column = "CURRENCY", Length = 10)]
        [XmlAttribute("currency")]
        public virtual string Currency { get; set; }

        /// <summary>
        /// Итоговая сумма прописью ("This general list contains ... Items of total value ...").
        /// </summary>
        [Property(Column = "SUMTEXT", Length = 1000)]
        [XmlElement("sumText")]
        public virtual string SumText { get; set; }

        /// <summary>
        /// <see cref="SumText"/> under the name the list's grid binds and sorts by; read-only for
        /// NHibernate.
        /// </summary>
        [Property(Column = "SUMTEXT", Insert = false, Update = false)]
        [XmlIgnore]
        public virtual string SumTextStr
        {
            get { return SumText; }
            set { }
        }

        #endregion

        #region XML only: the content of the carnet

        /// <summary>Организация-эмитент (the chamber's name from the workstation key).</summary>
        [XmlAttribute("belmevelInfo")]
        public string BelmevelInfo { get; set; }

        /// <summary>Город организации-эмитента.</summary>
        [XmlAttribute("belmevelCity")]
        public string BelmevelCity { get; set; }

        /// <summary>Держатель карнета. A new certificate has an empty one.</summary>
        [XmlElement("holder")]
        public Holder HolderItem { get; set; }

        /// <summary>Адрес держателя as shown (rebuilt by <see cref="SetHolderAddressString"/>).</summary>
        [XmlElement("holderAddressString")]
        public string HolderAddressString { get; set; }

        /// <summary>Представители (at most 5), numbered by Idx from 1.</summary>
        [XmlArray("representatives")]
        [XmlArrayItem("representative")]
        public List<RepresentativeItem> Representatives { get; set; }

        /// <summary>Предполагаемое использование, numbered by Idx from 1.</summary>
        [XmlArray("usages")]
        [XmlArrayItem("usage")]
        public List<UsageItem> Usages { get; set; }

        /// <summary>The usages' titles joined with "; " (rebuilt by <see cref="SetUsageString"/>).</summary>
        [XmlElement("usageString")]
        public string UsageString { get; set; }

        /// <summary>Иное использование (free text).</summary>
        [XmlElement("otherUsage")]
        public string OtherUsage { get; set; }

        /// <summary>Страны маршрута, numbered by Idx from 1.</summary>
        [XmlArray("countries")]
        [XmlArrayItem("country")]
        public List<CountryItem> Countries { get; set; }

        /// <summary>Число въездов (ввозов).</summary>
        [XmlAttribute("ingoingCountriesCount")]
        public int IngoingCountriesCount { get; set; }

        /// <summary>Число транзитов.</summary>
        [XmlAttribute("transitCountriesCount")]
        public int TransitCountriesCount { get; set; }

        /// <summary>Число выездов (вывозов).</summary>
        [XmlAttribute("outgoingCountriesCount")]
        public int OutgoingCountriesCount { get; set; }

        /// <summary>Номер страхового сертификата.</summary>
        [XmlAttribute("insuranceCertificate")]
        public string InsuranceCertificate { get; set; }

        /// <summary>Дата страхового сертификата; null when none.</summary>
        [XmlIgnore]
        public DateTime? InsuranceCertificateDate { get; set; }

        /// <summary>Общий список товаров, in order.</summary>
        [XmlArray("items")]
        [XmlArrayItem("item")]
        public List<CertificateItem> Items { get; set; }

        /// <summary>Font size (text of a number, culture-formatted) of the holder boxes.</summary>
        [XmlAttribute("fSize1")]
        public string FSize1 { get; set; }

        /// <summary>Font size of the representatives.</summary>
        [XmlAttribute("fSize2")]
        public string FSize2 { get; set; }

        /// <summary>Font size of the usages and the other usage.</summary>
        [XmlAttribute("fSize3")]
        public string FSize3 { get; set; }

        /// <summary>Font size of the goods descriptions ("" means 10 pt).</summary>
        [XmlAttribute("fSize4")]
        public string FSize4 { get; set; }

        /// <summary>
        /// The status code the central server expects for this carnet, set by
        /// <see cref="SetStatusForCbd"/> just before a packet for the server is built. Written to
        /// the XML only once it has been set (see <see cref="CbdStatusSpecified"/>).
        /// </summary>
        [XmlAttribute("cbdStatus")]
        public int CbdStatus { get; set; }

        /// <summary>Whether <see cref="CbdStatus"/> is written to the XML.</summary>
        [XmlIgnore]
        public bool CbdStatusSpecified { get; set; }

        #endregion

        #region XML forms of the dates

        [XmlAttribute("created")]
        public string CreatedXml
        {
            get { return FormatXmlDate(Created); }
            set { Created = ParseXmlDate(value) ?? Created; }
        }

        [XmlAttribute("issued")]
        public string IssuedXml
        {
            get { return FormatXmlDate(Issued); }
            set { Issued = ParseXmlDate(value) ?? Issued; }
        }

        [XmlAttribute("expiration")]
        public string ExpirationXml
        {
            get { return FormatXmlDate(Expiration); }
            set { Expiration = ParseXmlDate(value) ?? Expiration; }
        }

        [XmlAttribute("modified")]
        public string ModifiedXml
        {
            get { return FormatXmlDate(Modified); }
            set { Modified = ParseXmlDate(value); }
        }

        [XmlAttribute("returned")]
        public string ReturnedXml
        {
            get { return FormatXmlDate(Returned); }
            set { Returned = ParseXmlDate(value); }
        }

        [XmlAttribute("insuranceCertificateDate")]
        public string InsuranceCertificateDateXml
        {
            get { return FormatXmlDate(InsuranceCertificateDate); }
            set { InsuranceCertificateDate = ParseXmlDate(value); }
        }

        /// <summary>null (no attribute) for no date.</summary>
        private static string FormatXmlDate(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString(XmlDateFormat, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>null for an empty or unreadable value.</summary>
        private static DateTime? ParseXmlDate(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                return null;
            DateTime date;
            if (DateTime.TryParseExact(value.Trim(), new[] { XmlDateFormat, "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm", "dd.MM.yyyy" },
                                       CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            if (DateTime.TryParse(value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }

        #endregion

        #region Goods lines

        /// <summary>
        /// Appends a blank goods line numbered after the last one (the last line's end number + 1,
        /// or 1 for the first line).
        /// </summary>
        public void AddCertificateItem()
        {
            CertificateItem item = new CertificateItem();
            item.ItemOrder = NextItemOrder(Items.Count).ToString(CultureInfo.InvariantCulture);
            Items.Add(item);
        }

        /// <summary>
        /// Inserts a blank goods line before <paramref name="item"/> (at the end when the item is
        /// not in the list). Numbers are not changed; the editor renumbers on request.
        /// </summary>
        public void InsertCertificateItem(CertificateItem item)
        {
            int idx = item == null ? -1 : Items.IndexOf(item);
            if (idx < 0)
            {
                AddCertificateItem();
                return;
            }
            CertificateItem newItem = new CertificateItem();
            newItem.ItemOrder = NextItemOrder(idx).ToString(CultureInfo.InvariantCulture);
            Items.Insert(idx, newItem);
        }

        /// <summary>Removes the goods line; the other lines keep their numbers.</summary>
        public void RemoveCertificateItem(CertificateItem item)
        {
            if (item != null)
                Items.Remove(item);
        }

        /// <summary>The number following the line before position <paramref name="position"/>.</summary>
        private int NextItemOrder(int position)
        {
            if (position <= 0 || position > Items.Count)
                return 1;
            int prevTo = Items[position - 1].ItemOrderTo;
            return prevTo > 0 ? prevTo + 1 : position + 1;
        }

        /// <summary>
        /// Общая стоимость: the values of the goods lines added up and rounded to the cent (text
        /// that is not a number counts as 0).
        /// </summary>
        public double GetTotalCost()
        {
            decimal total = 0m;
            foreach (CertificateItem item in Items)
            {
                if (item != null)
                    total += item.CostValue;
            }
            return (double)decimal.Round(total, 2);
        }

        /// <summary>Общее количество мест: the lines' numbers of pieces added up.</summary>
        public int GetTotalItemCount()
        {
            int total = 0;
            foreach (CertificateItem item in Items)
            {
                if (item != null)
                    total += item.IitemCount;
            }
            return total;
        }

        #endregion

        #region Holder, representatives, usages, countries

        /// <summary>
        /// Rebuilds <see cref="HolderString"/> (and <see cref="Sender"/>) from
        /// <see cref="HolderItem"/>: a private person's last, first and second name (its Title
        /// when those are empty), a company's Title. Nothing changes without a holder.
        /// </summary>
        public void SetHolderString()
        {
            if (HolderItem == null)
                return;
            string title = HolderItem.Title;
            if (HolderItem.HolderType == OwnerTypeEnum.PhysicalOwner)
            {
                string name = HolderItem.GetTitlePhysical();
                if (!string.IsNullOrEmpty(name))
                    title = name;
            }
            HolderString = string.IsNullOrEmpty(title) ? "" : title.Trim();
            Sender = HolderString;
        }

        /// <summary>
        /// Rebuilds <see cref="HolderAddressString"/> from the holder's address ("" when it has
        /// none). Nothing changes without a holder.
        /// </summary>
        public void SetHolderAddressString()
        {
            if (HolderItem == null)
                return;
            HolderAddressString = HolderItem.AddressString;
        }

        /// <summary>
        /// Rebuilds <see cref="RepresentativeString"/>: each representative's name (last, first
        /// and second name for a private person, else Title) joined with "; ", cut to the column's
        /// 1000 characters.
        /// </summary>
        public void SetRepresentativeString()
        {
            List<string> names = new List<string>();
            foreach (RepresentativeItem r in Representatives)
            {
                if (r == null)
                    continue;
                string name = r.Title;
                if (r.RepresentativeType == OwnerTypeEnum.PhysicalOwner)
                {
                    string physical = string.Join(" ", new[] { r.LastName, r.FirstName, r.SecondName }
                        .Where(s => !string.IsNullOrEmpty(s)).ToArray());
                    if (!string.IsNullOrEmpty(physical))
                        name = physical;
                }
                if (!string.IsNullOrEmpty(name) && name.Trim().Length > 0)
                    names.Add(name.Trim());
            }
            string value = string.Join("; ", names.ToArray());
            if (value.Length > RepresentativeStringLength)
                value = value.Substring(0, RepresentativeStringLength);
            RepresentativeString = value;
        }

        /// <summary>Rebuilds <see cref="UsageString"/>: the usages' titles joined with "; ".</summary>
        public void SetUsageString()
        {
            UsageString = string.Join("; ", Usages
                .Where(u => u != null && !string.IsNullOrEmpty(u.Title) && u.Title.Trim().Length > 0)
                .Select(u => u.Title.Trim()).ToArray());
        }

        /// <summary>
        /// Detaches the representative (its file is handled by CertificateManager) and numbers the
        /// remaining ones 1, 2, ... again.
        /// </summary>
        public void RemoveRepresentative(RepresentativeItem representativeItem)
        {
            if (representativeItem == null || !Representatives.Remove(representativeItem))
                return;
            for (int i = 0; i < Representatives.Count; i++)
                Representatives[i].Idx = i + 1;
            SetRepresentativeString();
        }

        /// <summary>
        /// Removes the usage at <paramref name="index"/> (its grid row) and numbers the remaining
        /// ones again; an index outside the list does nothing.
        /// </summary>
        public void RemoveUsage(int index)
        {
            if (index < 0 || index >= Usages.Count)
                return;
            Usages.RemoveAt(index);
            for (int i = 0; i < Usages.Count; i++)
                Usages[i].Idx = i + 1;
            SetUsageString();
        }

        /// <summary>
        /// Removes the country at <paramref name="index"/> (its grid row) and numbers the
        /// remaining ones again; an index outside the list does nothing.
        /// </summary>
        public void RemoveCountryItem(int index)
        {
            if (index < 0 || index >= Countries.Count)
                return;
            Countries.RemoveAt(index);
            for (int i = 0; i < Countries.Count; i++)
                Countries[i].Idx = i + 1;
        }

        /// <summary>Whether a representative has a document attached.</summary>
        public bool HasFiles()
        {
            return Representatives != null && Representatives.Any(r => r != null && !string.IsNullOrEmpty(r.FileName));
        }

        #endregion

        #region Status

        /// <summary>
        /// Sets <see cref="CbdStatus"/>, the code written for the central server in the packets
        /// XmlBuilder.BuildCertificatePackage builds: the reverse of the translation the
        /// certificate changes go through (PojoClasses.CertificateChangeCarnets): issued (7) is
        /// sent as the carnet blank status issued, annulled (9) as assigned, any other code as it
        /// is. The mapped <see cref="Status"/> is not touched, so the certificate can still be
        /// saved as it is.
        /// </summary>
        public void SetStatusForCbd()
        {
            if (Status == (int)eCertificateStatus.issued)
                CbdStatus = (int)eCarnetBlankStatus.issued;
            else if (Status == (int)eCertificateStatus.assigned)
                CbdStatus = (int)eCarnetBlankStatus.assigned;
            else
                CbdStatus = Status;
            CbdStatusSpecified = true;
        }

        /// <summary>
        /// Background of the certificate's row in the list, by status: new white, issued light
        /// green (pale turquoise once returned), spoiled light coral, annulled light gray, issued
        /// as a replacement light sky blue, lost khaki.
        /// </summary>
        public Color GetColor()
        {
            switch (Status)
            {
                case (int)CertificateStatus.New:
                    return Color.White;
                case (int)CertificateStatus.Issued:
                    return Returned.HasValue ? Color.PaleTurquoise : Color.LightGreen;
                case (int)CertificateStatus.Corrupt:
                    return Color.LightCoral;
                case (int)CertificateStatus.Canceled:
                    return Color.LightGray;
                case (int)CertificateStatus.ReplacedIssued:
                    return Color.LightSkyBlue;
                case (int)CertificateStatus.Lost:
                    return Color.Khaki;
                default:
                    return Color.White;
            }
        }

        #endregion

        #region AbstractModel

        public override string getDescription()
        {
            return "Certificate id " + Id + " " + ReferenceNo;
        }

        /// <summary>
        /// A copy with its own lists, holder and goods lines, so changing the copy does not
        /// change this certificate (the base copy would share them).
        /// </summary>
        public override object Clone()
        {
            Certificate copy = (Certificate)base.Clone();
            copy.HolderItem = HolderItem == null ? null : (Holder)HolderItem.Clone();
            copy.Items = Items == null ? new List<CertificateItem>() : Items.Select(i => i == null ? null : (CertificateItem)i.Clone()).ToList();
            copy.Representatives = Representatives == null ? new List<RepresentativeItem>() : Representatives.Select(r => r == null ? null : (RepresentativeItem)((Representative)r).Clone()).ToList();
            copy.Usages = Usages == null ? new List<UsageItem>() : Usages.Select(u => u == null ? null : (UsageItem)u.Clone()).ToList();
            copy.Countries = Countries == null ? new List<CountryItem>() : Countries.Select(c => c == null ? null : (CountryItem)c.Clone()).ToList();
            return copy;
        }

        #endregion

        #region interface IDataErrorInfo

        private string _lastError = "";

        /// <summary>
        /// Сообщение об ошибке для поля карнета ("" если ошибки нет). Keys used by the editor:
        /// "ReferenceNo", "HolderItem", "HolderAddress", "SumText", "Currency"; unknown keys pass.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error = "";
                switch (columnName)
                {
                    case "ReferenceNo":
                        if (string.IsNullOrEmpty(ReferenceNo) || ReferenceNo.Trim().Length == 0)
                            error = "Поле номер карнета обязательное поле.";
                        else if (ReferenceNo.Length > 50)
                            error = "Поле номер карнета не может превышать 50 символов.";
                        else if (RefNoNr.Length == 0 || !RefNoNr.All(char.IsDigit))
                            error = "Порядковый номер карнета должен состоять из цифр.";
                        break;
                    case "HolderItem":
                        error = ValidateHolder();
                        break;
                    case "HolderAddress":
                        error = ValidateHolderAddress();
                        break;
                    case "SumText":
                        if (string.IsNullOrEmpty(SumText) || SumText.Trim().Length == 0 || SumText.Length > 1000)
                            error = "Поле итоговая стоимость прописью обязательное поле, не может превышать 1000 символов.";
                        break;
                    case "Currency":
                        if (string.IsNullOrEmpty(Currency) || !System.Text.RegularExpressions.Regex.IsMatch(Currency, @"^[A-Za-z]{3}$"))
                            error = "Необходимо выбрать валюту из справочника.";
                        break;
                    default:
                        error = "";
                        break;
                }
                _lastError = error;
                return error;
            }
        }

        /// <summary>The holder's name: required, and the holder's own name checks.</summary>
        private string ValidateHolder()
        {
            if (HolderItem == null || string.IsNullOrEmpty(HolderString) || HolderString.Trim().Length == 0)
                return "Необходимо указать держателя карнета.";
            if (HolderString.Length > 500)
                return "Наименование держателя карнета не может превышать 500 символов.";

            string[] columns = HolderItem.HolderType == OwnerTypeEnum.PhysicalOwner
                ? new[] { "LastName", "FirstName", "SecondName" }
                : new[] { "HolderTitle" };
            return CollectErrors(HolderItem, columns);
        }

        /// <summary>The holder's address: required, and the holder's own address checks.</summary>
        private string ValidateHolderAddress()
        {
            if (HolderItem == null || HolderItem.IsEmptyAddress())
                return "Необходимо указать адрес держателя карнета.";
            return CollectErrors(HolderItem, new[] { "CountryCode", "ZipCode", "Region", "Town", "Address", "Phone", "Email", "WebSite" });
        }

        private static string CollectErrors(Holder holder, string[] columns)
        {
            List<string> errors = new List<string>();
            foreach (string column in columns)
            {
                string error = holder[column];
                if (!string.IsNullOrEmpty(error))
                    errors.Add(error);
            }
            return string.Join(Environment.NewLine, errors.ToArray());
        }

        /// <summary>
        /// Message of the field checked last (not of the whole certificate).
        /// </summary>
        [XmlIgnore]
        public string Error
        {
            get { return _lastError; }
        }

        #endregion
    }
}
