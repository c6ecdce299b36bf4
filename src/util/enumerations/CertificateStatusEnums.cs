namespace JalvaTor.Carnet.util.enumerations
{
    /// <summary>
    /// Status of a carnet blank as the central server reports it in certificate changes.
    /// PojoClasses.CertificateChangeCarnets turns these into local status codes
    /// (<see cref="eCertificateStatus"/>), and Certificate.SetStatusForCbd does the reverse for
    /// the packets sent to the server. The codes lie outside the local status codes (7..12), so a
    /// local code passed through unchanged can never be taken for one of these.
    /// </summary>
    public enum eCarnetBlankStatus
    {
        /// <summary>The carnet is issued and in use.</summary>
        issued = 1,
        /// <summary>The blank is closed (the carnet is finished with).</summary>
        assigned = 2,
        /// <summary>The blank is used up; treated like assigned when it is a new status.</summary>
        used = 3
    }

    /// <summary>
    /// Local certificate status codes that the carnet blank statuses map to. They are codes of
    /// JalvaTor.Framework.util.enumeration.CertificateStatus: issued is Issued (7), assigned is
    /// Canceled/ANULLATED (9), the status the synchronisation treats as the server's image of a
    /// returned carnet.
    /// </summary>
    public enum eCertificateStatus
    {
        issued = 7,
        assigned = 9
    }
}
