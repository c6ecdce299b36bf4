using System;
using System.Collections.Generic;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.controls.holder
{
    /// <summary>The dialog the certificate's holder is edited in (in place).</summary>
    public class HolderLineManage : CounterpartLineManage
    {
        private static readonly string[] Address = { "CountryCode", "ZipCode", "Region", "Town", "Address", "Phone", "Email", "WebSite" };

        public delegate void SaveHolderLineEventHandler(object sender, EventArgs e);

        /// <summary>Raised after the checked values are written into the holder.</summary>
        public event SaveHolderLineEventHandler SaveHolderLine;

        public HolderLineManage() : base("Держатель карнета", "HolderType")
        {
        }

        public void EditHolderLine(Holder holder, IList<Country> countriesForAddress, bool isFirstTab)
        {
            Edit(holder, countriesForAddress, isFirstTab);
        }

        /// <summary>
        /// A physical holder is checked by the three name parts and any other by HolderTitle, each
        /// followed by the eight address columns: 3 + 8 = 11 columns for a physical holder, 1 + 8 =
        /// 9 otherwise.
        /// </summary>
        protected override string[] ValidatedColumns(bool physical)
        {
            List<string> columns = new List<string>(physical ? new[] { "LastName", "FirstName", "SecondName" } : new[] { "HolderTitle" });
            columns.AddRange(Address);
            return columns.ToArray();
        }

        /// <summary>
        /// Called once the checked values are written into the holder; with no subscriber nothing
        /// else happens.
        /// </summary>
        protected override void OnSaved()
        {
            if (SaveHolderLine != null)
                SaveHolderLine(this, EventArgs.Empty);
        }
    }
}
