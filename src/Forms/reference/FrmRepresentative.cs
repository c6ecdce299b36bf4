using System.Collections.Generic;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.common;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.reference
{
    /// <summary>
    /// Editor dialog of a representative of the reference, opened by the representative list's
    /// New and Edit. A private person needs the last and first name (an empty title is made of
    /// them), a legal entity the title; the address rules (country, six-digit zip code, lengths)
    /// are shown at the address.
    /// </summary>
    public class FrmRepresentative : FrmCounterpart<Representative>
    {
        public FrmRepresentative(Representative model, IList<Country> countries)
            : base(model, countries, new RepresentativeListAction(), "RepresentativeType", "TitleString:Title", "AddressString:Address")
        {
        }
    }
}
