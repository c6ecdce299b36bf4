using System.Collections.Generic;
using JalvaTor.Carnet.action.holder;
using JalvaTor.Carnet.Forms.common;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.reference
{
    /// <summary>
    /// Editor dialog of a holder of the reference, opened by the holder list's New and Edit. A
    /// private person needs the last and first name, either needs a title (a private person's
    /// empty title is made of the names) and a country; the zip code has six digits.
    /// </summary>
    public class FrmHolder : FrmCounterpart<Holder>
    {
        public FrmHolder(Holder model, IList<Country> countries)
            : base(model, countries, new HolderListAction(), "HolderType", "HolderTitle:Title", "LastName", "FirstName", "SecondName",
                "CountryCode:Country", "ZipCode", "Region", "Town", "Address", "Phone", "Email", "WebSite")
        {
        }
    }
}
