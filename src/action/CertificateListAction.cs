using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.helper;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.action
{
    /// <summary>
    /// The certificate list of the workstation: its page, filters and sort, the selected
    /// certificate, new drafts (with a free reference number of the workstation's range) and the
    /// status changes the list starts. The filters are named: the search fields of FrmSearch, the
    /// "my certificates" filter (Expert) and the quick lists (not returned, near expiration).
    /// </summary>
    public partial class CertificateListAction : AbstractModelListAction<Certificate>
    {
        /// <summary>An issued carnet counts as near expiration this many days ahead.</summary>
        public const int ExpirationWarningDays = 30;

        private static readonly int[] IssuedStatuses = { (int)CertificateStatus.Issued, (int)CertificateStatus.ReplacedIssued };

        public CertificateListAction()
        {
            InitDefaultSearch();
        }

        /// <summary>Rows on a page; setting it loads the first page of the whole list.</summary>
        public new int RowCount
        {
            set
            {
                base.RowCount = value;
                defaultFind();
            }
        }

        protected override IModelManager<Certificate> getModelManager()
        {
            return CertificateManager.Instance;
        }

        /// <summary>
        /// A draft of the current workstation made by the current user, with the workstation's
        /// chamber; no reference number yet.
        /// </summary>
        public override Certificate getNewModel()
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            UserProfile user = GlobalContextService.GetCurrentUser();
            Certificate certificate = new Certificate();
            certificate.Arm = arm;
            certificate.Expert = user == null ? null : user.Login;
            if (arm != null && arm.Belmevel != null)
            {
                certificate.BelmevelInfo = arm.Belmevel.Title;
                certificate.BelmevelCity = arm.Belmevel.City;
            }
            return certificate;
        }

        /// <summary>A new draft with the next free reference number of the workstation's range.</summary>
        public Certificate GetNewModel()
        {
            Certificate certificate = getNewModel();
            certificate.ReferenceNo = CertificateManager.Instance.GenerateReferenceNr(certificate.Arm,
                ArmSettingsHelper.ReferenceNrStart, ArmSettingsHelper.ReferenceNrEnd);
            return certificate;
        }

        /// <summary>
        /// A new draft that takes the content of the stored certificate: holder, representatives,
        /// usages, countries (without the issuing country), currency, goods and font sizes. Null
        /// when the certificate is not found.
        /// </summary>
        public Certificate GetNewModelByTemplate(int id, string countryIssued)
        {
            Certificate stored = CertificateManager.Instance.findModelById(id);
            if (stored == null)
            {
                return null;
            }
            Certificate template = (Certificate)stored.Clone();
            Certificate certificate = GetNewModel();
            certificate.HolderItem = template.HolderItem;
            certificate.HolderString = template.HolderString;
            certificate.HolderAddressString = template.HolderAddressString;
            certificate.Sender = template.Sender;
            certificate.Representatives = template.Representatives;
            certificate.RepresentativeString = template.RepresentativeString;
            certificate.Usages = template.Usages;
            certificate.UsageString = template.UsageString;
            certificate.OtherUsage = template.OtherUsage;
            certificate.Countries = template.Countries.Where(c => c.Code != countryIssued).ToList();
            certificate.IngoingCountriesCount = template.IngoingCountriesCount;
            certificate.TransitCountriesCount = template.TransitCountriesCount;
            certificate.OutgoingCountriesCount = template.OutgoingCountriesCount;
            certificate.Currency = template.Currency;
            certificate.SumText = template.SumText;
            certificate.Items = template.Items;
            certificate.FSize1 = template.FSize1;
            certificate.FSize2 = template.FSize2;
            certificate.FSize3 = template.FSize3;
            certificate.FSize4 = template.FSize4;
            return certificate;
        }

        /// <summary>The goods of the certificate (a stored one gets them from its content when loaded).</summary>
        public IList<CertificateItem> GetItems(Certificate certificate)
        {
            return certificate.Items;
        }

        /// <summary>
        /// Whether the workstation's range start..end still has a free reference number this year;
        /// throws ReferenceNrGenerateException when it has none.
        /// </summary>
        public bool IsFreeReferenceNrInRange(Arm arm, int start, int end)
        {
            int next = CertificateManager.Instance.GenerateNextReferenceNr(arm, start, end);
            return next >= start && next <= end;
        }

        public void ValidateBeforeIssue(Certificate certificate)
        {
            CertificateManager.Instance.ValidateBeforeIssue(certificate);
        }

        public Certificate DoReturned(Certificate certificate, Arm arm)
        {
            return CertificateManager.Instance.DoReturned(certificate, arm);
        }

        public bool IsEmptyCertificateTable(Arm arm)
        {
            return CertificateManager.Instance.GetAllCertificateCount(arm) == 0;
        }

        public void DeleteCertificates(Arm arm, DateTime cleanDate)
        {
            CertificateManager.Instance.DeleteCertificates(arm, cleanDate);
        }

        /// <summary>
        /// The filters back to the whole list of the current workstation: every search field
        /// empty, no quick list.
        /// </summary>
        public void InitDefaultSearch()
        {
            AddExpression("Arm", new Expression(Condition.Eq, "Arm", false, false, null, GlobalContextService.GetCurrentArm()));
            AddExpression("ReferenceNo", new Expression(Condition.IC, "ReferenceNo", false, false, null, null));
            // The parts of the reference number as typed in the search form; ReferenceNo filters.
            AddExpression("RefNoBelmevelNr", new Expression(Condition.SimpleText, "RefNoBelmevelNr", false, false, null, null));
            AddExpression("RefYear", new Expression(Condition.SimpleText, "RefYear", false, false, null, null));
            AddExpression("RefNoNr", new Expression(Condition.SimpleText, "RefNoNr", false, false, null, null));
            AddExpression("ExpirationFrom", new Expression(Condition.BeginDay, "Expiration", false, false, null, null));
            AddExpression("ExpirationTo", new Expression(Condition.EndDay, "Expiration", false, false, null, null));
            AddExpression("IssuedFrom", new Expression(Condition.BeginDay, "Issued", false, false, null, null));
            AddExpression("IssuedTo", new Expression(Condition.EndDay, "Issued", false, false, null, null));
            AddExpression("Status", new Expression(Condition.Eq, "Status", false, false, null, null));
            AddExpression("Expert", new Expression(Condition.CaseInsensitiveEqually, "Expert", false, false, null, null));
            AddExpression("HolderString", new Expression(Condition.IC, "HolderString", false, false, null, null));
            AddExpression("RepresentativeString", new Expression(Condition.IC, "RepresentativeString", false, false, null, null));
            RemoveExpression("Returned");
            RemoveExpression("NotReturned");
            RemoveExpression("IssuedStatus");
        }

        /// <summary>The whole list of the workstation, from its first page.</summary>
        public void defaultFind()
        {
            InitDefaultSearch();
            find();
        }

        /// <summary>
        /// Loads the first page; its first certificate becomes the current one (an empty draft
        /// when the page is empty), so the goods grid always has a list to show.
        /// </summary>
        public new void find()
        {
            base.find();
            SelectFirst();
        }

        /// <summary>Sorts as the base does; the first certificate of the page becomes the current one.</summary>
        public new void sort(string fieldName)
        {
            base.sort(fieldName);
            SelectFirst();
        }

        /// <summary>Loads the selected page again with the same filters.</summary>
        public void refresh()
        {
            setPage(getPage());
        }

        /// <summary>Issued carnets not returned yet (the next find lists them).</summary>
        public void SetNotReturnedFilter()
        {
            InitDefaultSearch();
            AddExpression("IssuedStatus", new Expression(Condition.In, "Status", false, false, null, IssuedStatuses));
            AddExpression("NotReturned", new Expression(Condition.EQ, "Returned", false, false, null, null));
        }

        /// <summary>
        /// Issued carnets not returned yet whose validity ends within ExpirationWarningDays from
        /// today (the next find lists them).
        /// </summary>
        public void SetExpirationFilter()
        {
            SetNotReturnedFilter();
            getExpression("ExpirationFrom").ExpValue = DateTime.Today;
            getExpression("ExpirationTo").ExpValue = DateTime.Today.AddDays(ExpirationWarningDays);
        }

        /// <summary>
        /// Makes the certificate the current one; with none (an empty page) an empty draft, so
        /// the goods grid has a list.
        /// </summary>
        public new void setModel(Certificate certificate)
        {
            base.setModel(certificate ?? new Certificate());
        }

        private void SelectFirst()
        {
            model = List.Count > 0 ? List[0] : new Certificate();
        }
    }
}
