/*
 * Lists two owner kinds, natural person as 0 and legal entity as 1, each carrying a Russian
 * Description attribute.
 */
using log4net;
using NHibernate;
using System.ComponentModel;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.models
{
    public enum OwnerTypeEnum
    {
        [Description("Физическое лицо")]
        PhysicalOwner = 0,
        [Description("Юридическое лицо")]
        LegalOwner = 1
    }
}
