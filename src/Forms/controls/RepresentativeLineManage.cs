using System;
using System.Collections.Generic;
using JalvaTor.Carnet.Forms.controls.holder;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.controls
{
    /// <summary>
    /// The dialog a representative of the certificate is edited in. Mode 0 adds: on save the
    /// edited item is added to the certificate's representatives. Mode 1 edits the item in place.
    /// </summary>
    public class RepresentativeLineManage : CounterpartLineManage
    {
        private readonly int mode;
        private RepresentativeItem item;
        private Certificate certificate;

        public delegate void SaveRepresentativeLineEventHandler(object sender, EventArgs e);

        /// <summary>Raised after the checked values are written (and, in mode 0, the item added).</summary>
        public event SaveRepresentativeLineEventHandler SaveRepresentativeLine;

        public RepresentativeLineManage(int mode) : base("Представитель", "RepresentativeType")
        {
            this.mode = mode;
        }

        public void EditRepresentativeLine(RepresentativeItem item, IList<Country> countries, Certificate certificate)
        {
            this.item = item;
            this.certificate = certificate;
            Edit(item, countries, true);
        }

        protected override string[] ValidatedColumns(bool physical)
        {
            return new[] { "TitleString", "AddressString" };
        }

        protected override void OnSaved()
        {
            if (mode == 0 && !certificate.Representatives.Contains(item))
                certificate.Representatives.Add(item);
            if (SaveRepresentativeLine != null)
                SaveRepresentativeLine(this, EventArgs.Empty);
        }
    }
}
