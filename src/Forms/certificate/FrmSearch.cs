/*
 * Lets the user edit the search criteria held by the owning certificate list's CurrentAction, then
 * asks that list to run the search. On Load the form checks that its Owner is an FrmCertificates
 * and closes itself otherwise. InitForm resets the action to its default search and copies each
 * named expression's value into a control. When OK is clicked, InitSearch writes the controls back
 * into the same named expressions, raises FindCertificates for its subscribers and closes the
 * form. Owner must be set before the form loads, because every step reads CurrentAction through
 * it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using JalvaTor.Framework.util;
using System.Resources;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.service;
using System.Globalization;

namespace JalvaTor.Carnet.Forms.certificate
{
    public partial class FrmSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Backing delegate for FindCertificates; it stays null until a handler is added.
        /// </summary>
        private FindCertificatesEventHandler _findCertificates;

        /// <summary>
        /// Created in InitForm from the FrmSearch resources. InitSatusList reads status captions
        /// from it, so it has to be assigned before that call.
        /// </summary>
        private ResourceManager localRm;

        /// <summary>
        /// The form last assigned through Owner. The getter prefers it over base.Owner.
        /// </summary>
        private Form owner;

        /// <summary>
        /// The list that opened the dialog. Mono's ShowDialog replaces the base Owner with the
        /// main window when the main window is active, so the form set here is kept.
        /// </summary>
        public new Form Owner
        {
            // Falls back to base.Owner when nothing was assigned through this property.
            get { return owner ?? base.Owner; }
            // Both are set, so the window still gets its WinForms owner while the getter keeps
            // returning the form assigned here.
            set { owner = value; base.Owner = value; }
        }

        public delegate void FindCertificatesEventHandler(object sender, System.EventArgs e);

        public event FindCertificatesEventHandler FindCertificates
        {
            // The custom accessors keep the handlers in _findCertificates, so OnFindCertificates
            // can invoke them directly.
            add { _findCertificates = (FindCertificatesEventHandler)System.Delegate.Combine(_findCertificates, value); }
            remove { _findCertificates = (FindCertificatesEventHandler)System.Delegate.Remove(_findCertificates, value); }
        }

        /// <summary>
        /// Calls every subscribed handler with this form as sender, and does nothing when there are
        /// none. InitSearch calls it only after all expressions are written, so handlers see the
        /// new criteria.
        /// </summary>
        public virtual void OnFindCertificates()
        {
            if (_findCertificates != null)
            {
                _findCertificates(this, new System.EventArgs());
            }
        }

        public FrmSearch()
        {
            // The culture is set before InitializeComponent, so ApplyResources there picks texts
            // for this UI culture. The setting must be a culture name that CultureInfo accepts, or
            // the constructor throws.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }

        private void SetCultureInfo(String culture)
        {
            // Applied to both formatting (CurrentCulture, used for example by the date pickers)
            // and resource lookup (CurrentUICulture) on the calling thread.
            var cultureInfo = new CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// Builds the combo's map from display text to code. Value 0 comes first and means no
        /// status filter, then one entry per status from GetValuesByCertificateType, then -1 and
        /// -2, which InitSearch turns into filters on Returned rather than on Status.
        /// </summary>
        private void InitSatusList()
        {
            Dictionary<String, Int32> list = new Dictionary<String, Int32>();
            list.Add("все", 0);

            var blStatusList = GetValuesByCertificateType(CertificateType.TR_CARNET);
            foreach (CertificateStatus status in blStatusList)
            {
                // The status description serves as the resource key. When localRm has no text for
                // that key, the description itself is shown.
                var statusString = localRm.GetString(status.GetDescription());
                // The dictionary is keyed by display text, so two statuses that yield the same
                // text would make Add throw ArgumentException.
                if (String.IsNullOrEmpty(statusString))
                    list.Add(status.GetDescription(), (Int32)status);
                else
                    list.Add(statusString, (Int32)status);
            }

            list.Add("возвращен", -1);
            list.Add("невозвращен", -2);

            // The BindingSource over the dictionary exposes KeyValuePair items, so Key is the
            // shown text and Value becomes SelectedValue.
            cbStatus.DisplayMember = "Key";
            cbStatus.ValueMember = "Value";

            cbStatus.DataSource = new BindingSource(list, null);
        }

        /// <summary>
        /// Returns the same four statuses whatever certificateType is passed.
        /// </summary>
        private IList<CertificateStatus> GetValuesByCertificateType(CertificateType certificateType)
        {
            IList<CertificateStatus> retVal = new List<CertificateStatus>();
            retVal.Add(CertificateStatus.Issued);
            retVal.Add(CertificateStatus.ReplacedIssued);
            retVal.Add(CertificateStatus.Canceled);
            retVal.Add(CertificateStatus.Lost);

            return retVal;
        }

        /// <summary>
        /// The order of steps matters. localRm must exist before InitSatusList, the combo needs its
        /// data source before its SelectedValue is set, and InitDefaultSearch runs before any
        /// expression is read. Each cast below expects a string for text fields, a DateTime for
        /// dates and an Int32 for Status.
        /// </summary>
        private void InitForm()
        {
            var frmOwner = (FrmCertificates)Owner;

            //...init search expression
            localRm = new ResourceManager(typeof(FrmSearch));
            InitSatusList();

            frmOwner.CurrentAction.InitDefaultSearch();

            String refNoCountry = (String)frmOwner.CurrentAction.getExpression("ReferenceNo").ExpValue;
            {
                // The country and BELMEVEL number boxes are read-only, so these are fixed values. The
                // BELMEVEL number comes from the current workstation.
                tbRefCountry.Text = "RU";
                // A null RefYear shows as an empty box. A non-null value must be a string, or the
                // cast throws.
                tbRefYear.Text = frmOwner.CurrentAction.getExpression("RefYear").ExpValue == null ? String.Empty : (String)frmOwner.CurrentAction.getExpression("RefYear").ExpValue;
            }
            // Filled from the current workstation regardless of any stored RefNoBelmevelNr. The
            // invariant culture keeps the digits free of culture-specific formatting.
            tbRefBelmevelNr.Text = GlobalContextService.GetCurrentArm().Belmevel.BelmevelNr.ToString(CultureInfo.InvariantCulture).ToUpper();
            tbRefNoNr.Text = frmOwner.CurrentAction.getExpression("RefNoNr").ExpValue == null ? String.Empty : (String)frmOwner.CurrentAction.getExpression("RefNoNr").ExpValue;

            //...period of validity from
            if (frmOwner.CurrentAction.getExpression("ExpirationFrom").ExpValue == null)
            {
                // An unchecked picker means no bound, and InitSearch maps unchecked back to null.
                // Value is left as it was.
                dtExpirationFrom.Checked = false;
            }
            else
            {
                dtExpirationFrom.Value = (DateTime)frmOwner.CurrentAction.getExpression("ExpirationFrom").ExpValue;
                dtExpirationFrom.Checked = true;
            }

            //...period of validity to
            if (frmOwner.CurrentAction.getExpression("ExpirationTo").ExpValue == null)
            {
                dtExpirationTo.Checked = false;
            }
            else
            {
                dtExpirationTo.Value = (DateTime)frmOwner.CurrentAction.getExpression("ExpirationTo").ExpValue;
                dtExpirationTo.Checked = true;
            }

            //...issued from
            if (frmOwner.CurrentAction.getExpression("IssuedFrom").ExpValue == null)
            {
                dtIssuedFrom.Checked = false;
            }
            else
            {
                dtIssuedFrom.Value = (DateTime)frmOwner.CurrentAction.getExpression("IssuedFrom").ExpValue;
                dtIssuedFrom.Checked = true;
            }

            //...issued to
            if (frmOwner.CurrentAction.getExpression("IssuedTo").ExpValue == null)
            {
                dtIssuedTo.Checked = false;
            }
            else
            {
                dtIssuedTo.Value = (DateTime)frmOwner.CurrentAction.getExpression("IssuedTo").ExpValue;
                dtIssuedTo.Checked = true;
            }

            //...status
            cbStatus.SelectedValue = frmOwner.CurrentAction.getExpression("Status").ExpValue == null ?
                0 : (Int32)frmOwner.CurrentAction.getExpression("Status").ExpValue;

            //...expert
            tbExpert.Text = (String)frmOwner.CurrentAction.getExpression("Expert").ExpValue;

            //...holder
            tbHolder.Text = (String)frmOwner.CurrentAction.getExpression("HolderString").ExpValue;

            //...representative
            tbRepresentative.Text = (String)frmOwner.CurrentAction.getExpression("RepresentativeString").ExpValue;
        }

        #region Events

        /// <summary>
        /// Closes at once unless the owner's type is exactly FrmCertificates, because InitForm and
        /// InitSearch cast Owner to that type. A subclass also fails this equality test.
        /// </summary>
        private void FrmSearch_Load(object sender, EventArgs e)
        {
            if (this.Owner.GetType() != typeof(FrmCertificates))
            {
                this.Close();
                return;
            }

            InitForm();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            InitSearch();
        }

        /// <summary>
        /// Writes each control into the expression of the same name that InitForm read from, then
        /// notifies subscribers and closes.
        /// </summary>
        private void InitSearch() 
        {
            var frmOwner = (FrmCertificates)this.Owner;

            //...Reference Number
            String refNo = tbRefCountry.Lines[0] + @"/";
            // A pattern of the reference parts separated by "/" is built up here. Lines[0] is the
            // text up to the first line break of each box.
            if (String.IsNullOrEmpty(tbRefBelmevelNr.Text))
                frmOwner.CurrentAction.getExpression("RefNoBelmevelNr").ExpValue = null;
            else
                frmOwner.CurrentAction.getExpression("RefNoBelmevelNr").ExpValue = tbRefBelmevelNr.Text;
            refNo += tbRefBelmevelNr.Lines[0] + @"/";

            if (String.IsNullOrEmpty(tbRefYear.Text))
                frmOwner.CurrentAction.getExpression("RefYear").ExpValue = null;
            else
                frmOwner.CurrentAction.getExpression("RefYear").ExpValue = tbRefYear.Text;
            // An empty year becomes the wildcard "%", so any year matches in that position.
            refNo += (String.IsNullOrEmpty(tbRefYear.Text) ? "%" : tbRefYear.Text) + @"/";

            if (String.IsNullOrEmpty(tbRefNoNr.Text))
                frmOwner.CurrentAction.getExpression("RefNoNr").ExpValue = null;            
            else
            {
                frmOwner.CurrentAction.getExpression("RefNoNr").ExpValue = tbRefNoNr.Text;
                refNo += tbRefNoNr.Lines[0];
            }

            // Worked example: country RU, number 12, empty year and serial 345 give
            // "%RU/12/%/345%". With the serial also empty, the result is "%RU/12/%/%".
            refNo = "%" + refNo + "%";
            frmOwner.CurrentAction.getExpression("ReferenceNo").ExpValue =
                String.IsNullOrEmpty(refNo) ? null : refNo;

            //...period of validity from
            if (dtExpirationFrom != null && dtExpirationFrom.Checked)
            {
                frmOwner.CurrentAction.getExpression("ExpirationFrom").ExpValue =
                    DateUtil.BeginOfDay(dtExpirationFrom.Value);
            }
            else
            {
                // An unchecked picker clears the lower expiration bound, which mirrors InitForm.
                frmOwner.CurrentAction.getExpression("ExpirationFrom").ExpValue = null;
            }

            //...period of validity to
            if (dtExpirationTo != null && dtExpirationTo.Checked)
            {
                frmOwner.CurrentAction.getExpression("ExpirationTo").ExpValue =
                    DateUtil.EndOfDay(dtExpirationTo.Value);
            }
            else
            {
                frmOwner.CurrentAction.getExpression("ExpirationTo").ExpValue = null;
            }

            //...issued from
            if (dtIssuedFrom != null && dtIssuedFrom.Checked)
            {
                frmOwner.CurrentAction.getExpression("IssuedFrom").ExpValue =
                    DateUtil.BeginOfDay(dtIssuedFrom.Value);
            }
            else
            {
                frmOwner.CurrentAction.getExpression("IssuedFrom").ExpValue = null;
            }

            //...issued to
            if (dtIssuedTo != null && dtIssuedTo.Checked)
            {
                frmOwner.CurrentAction.getExpression("IssuedTo").ExpValue =
                    DateUtil.EndOfDay(dtIssuedTo.Value);
            }
            else
            {
                frmOwner.CurrentAction.getExpression("IssuedTo").ExpValue = null;
            }

            //...status
            frmOwner.CurrentAction.RemoveExpression("NotReturned");
            // Both optional expressions are removed first, so an earlier -1 or -2 choice does not
            // linger once another status is picked. They are added back only in the branch below.
            frmOwner.CurrentAction.RemoveExpression("Returned");

            // 0 clears the status filter. A positive value is a CertificateStatus code. -1 adds a
            // NEQ (not null) expression and -2 an EQ (null) expression on Returned, and in both
            // cases Status is cleared.
            if ((Int32)cbStatus.SelectedValue == 0)
            {
                frmOwner.CurrentAction.getExpression("Status").ExpValue = null;
            }
            else if ((Int32)cbStatus.SelectedValue > 0)
            {
                // A positive value is stored as the status code itself.
                frmOwner.CurrentAction.getExpression("Status").ExpValue = (Int32)cbStatus.SelectedValue;
            }
            else
            {
                frmOwner.CurrentAction.getExpression("Status").ExpValue = null;
                if ((Int32)cbStatus.SelectedValue == -1)
                {
                    // For -1, an expression on Returned with the NEQ condition and a null value is
                    // added.
                    frmOwner.CurrentAction.AddExpression("Returned",
                        new Expression(Condition.NEQ, "Returned", false, false, null, null));
                }
                if ((Int32)cbStatus.SelectedValue == -2)
                {
                    // For -2, the same kind of expression with the EQ condition is added under a
                    // separate name, so each choice can be removed by name.
                    frmOwner.CurrentAction.AddExpression("NotReturned",
                        new Expression(Condition.EQ, "Returned", false, false, null, null));
                }
            }

            //...expert
            frmOwner.CurrentAction.getExpression("Expert").ExpValue =
                String.IsNullOrEmpty(tbExpert.Text.Trim()) ? null : tbExpert.Text.Trim();

            //...holder
            frmOwner.CurrentAction.getExpression("HolderString").ExpValue =
                String.IsNullOrEmpty(tbHolder.Text.Trim()) ? null : tbHolder.Text.Trim();

            //...representative
            frmOwner.CurrentAction.getExpression("RepresentativeString").ExpValue =
                String.IsNullOrEmpty(tbRepresentative.Text.Trim()) ? null : tbRepresentative.Text.Trim();

            // Subscribers run while this form is still open and see the expressions just written.
            // Close follows.
            OnFindCertificates();
            Close();
        }

        #endregion
    }
}
