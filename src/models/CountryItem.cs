using System;
using System.Xml.Serialization;

namespace JalvaTor.Carnet.models
{
    /// <summary>
    /// A country of the carnet's country list (Certificate.Countries), with its position; copied
    /// from the Country reference entry the user picks. Like UsageItem and RepresentativeItem it
    /// is stored only inside the certificate's XML.
    /// </summary>
    public class CountryItem : Country
    {
        [XmlAttribute("idx")]
        public Int32 Idx { get; set; }
    }
}
