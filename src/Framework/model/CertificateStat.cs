using System.Collections;
using System.Collections.Generic;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// The statistics report of a workstation: its chamber and number, the period and the
    /// exporters and goods it was asked for, and one row [status name, count] per status.
    /// </summary>
    public class CertificateStat
    {
        public string BelmevelInfo { get; set; }
        public string Arm { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public IList<string> LstExporters { get; set; }
        public IList<string> LstGoods { get; set; }
        public IList StatList { get; set; }

        /// <summary>The goods asked for, for the report's header.</summary>
        public string GetGoodsString
        {
            get { return LstGoods == null ? "" : string.Join("; ", LstGoods); }
        }

        /// <summary>The exporters asked for, for the report's header.</summary>
        public string GetExportersString
        {
            get { return LstExporters == null ? "" : string.Join("; ", LstExporters); }
        }

        /// <summary>The chamber and the workstation number, for the report's header.</summary>
        public string GetArmLabel
        {
            get { return BelmevelInfo + ", АРМ № " + Arm; }
        }
    }
}
