namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>
    /// Status of a certificate (carnet). The values are the codes stored in CERTIFICATE.STATUS and
    /// exchanged with the central server, so they must not change.
    /// <list type="bullet">
    /// <item>7 (Issued), 8 (Corrupt): written by CertificateManager.DoIssue / DoCorrupt.</item>
    /// <item>7, 9, 10, 11, 12 keep their reference number (GenerateNextReferenceNr); a spoiled
    /// carnet (8) frees it.</item>
    /// <item>12 (New) is the local draft: never sent to the central server (every sync query
    /// excludes it) and not counted in the workstation statistics (stat7..stat11).</item>
    /// <item>7 and 10 are the issued kinds counted by the statistics report.</item>
    /// </list>
    /// Two members are other names of the same codes, as the synchronisation code uses them:
    /// RETURNED is Issued (a returned carnet keeps status 7 locally and only gets its Returned
    /// date), ANULLATED is Canceled (the central server's status of a carnet it has closed).
    /// </summary>
    public enum CertificateStatus
    {
        /// <summary>Выдан.</summary>
        Issued = 7,
        /// <summary>Испорчен: the reference number becomes free again.</summary>
        Corrupt = 8,
        /// <summary>Аннулирован.</summary>
        Canceled = 9,
        /// <summary>Выдан взамен (a duplicate issued for a lost carnet).</summary>
        ReplacedIssued = 10,
        /// <summary>Утерян.</summary>
        Lost = 11,
        /// <summary>Новый (draft, editable, not synchronised).</summary>
        New = 12,

        /// <summary>Locally returned carnet: same code as Issued (DoReturned keeps the status).</summary>
        RETURNED = Issued,
        /// <summary>Central server's "annulled" (closed after return): same code as Canceled.</summary>
        ANULLATED = Canceled
    }

    /// <summary>
    /// Kind of certificate the program works with; passed to the synchronisation base and to the
    /// status lists.
    /// </summary>
    public enum CertificateType
    {
        /// <summary>Ordinary ATA carnet (the spelling is the code's own).</summary>
        CARNET_SIMLE = 0,
        /// <summary>Transit carnet.</summary>
        TR_CARNET = 1
    }

    /// <summary>
    /// Helpers for <see cref="CertificateStatus"/>: conversion from the stored code and the
    /// resource key of its display name.
    /// </summary>
    public static class ExtentionCertificateStatus
    {
        /// <summary>Resource key returned for a code that is not a known status.</summary>
        public const string UnknownStatusKey = "certificate_status_unknown";

        /// <summary>
        /// The status with the given stored code. An unknown code is still returned as a value
        /// of the enum (its description is then <see cref="UnknownStatusKey"/>).
        /// </summary>
        public static CertificateStatus GetStatusByValue(int value)
        {
            return (CertificateStatus)value;
        }

        /// <summary>
        /// Resource key of the status name, e.g. "certificate_status_issued". RETURNED and
        /// ANULLATED share the keys of Issued and Canceled, their codes.
        /// </summary>
        public static string GetDescription(this CertificateStatus status)
        {
            return GetDescription((int)status);
        }

        /// <summary>Resource key of the status name for a stored status code.</summary>
        public static string GetDescription(int value)
        {
            switch (value)
            {
                case (int)CertificateStatus.New:
                    return "certificate_status_new";
                case (int)CertificateStatus.Issued:
                    return "certificate_status_issued";
                case (int)CertificateStatus.Corrupt:
                    return "certificate_status_corrupt";
                case (int)CertificateStatus.Canceled:
                    return "certificate_status_canceled";
                case (int)CertificateStatus.ReplacedIssued:
                    return "certificate_status_replacedissued";
                case (int)CertificateStatus.Lost:
                    return "certificate_status_lost";
                default:
                    return UnknownStatusKey;
            }
        }
    }
}
