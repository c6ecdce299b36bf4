/*
 * Declares the certificate-specific operations on top of the generic model manager for
 * Certificate. Callers can look certificates up by blank number, reference number, creation date
 * or a list of ids, and run paged searches that pass a Scroller in and get one back. It also
 * covers the issue, corrupt and returned status transitions, reference-number generation inside a
 * numeric range, and queries about certificates that are not yet synchronized. Many of the
 * operations take an Arm argument that scopes them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.model;
using System.Collections;

namespace JalvaTor.Carnet.manager
{
    public interface ICertificateManager : IModelManager<Certificate>
    {
        IList<Certificate> GetListForPost(Arm arm);
        IList<Certificate> GetListByCreationDate( Arm arm, DateTime certLastDate);
        IList<Certificate> GetListForUploadInFile(Arm arm);
        Certificate GetByBlankNr(Arm arm, string blankNr);
        void DeleteCertificates(Arm arm, DateTime cleanDate);
        IList<Certificate> GetListByIdList(IList<int> list);
        /// <summary>
        /// goodsList is a non-generic IList and the filters are a plain collection of Expression,
        /// unlike GetListForSearch, which keys its expressions by string.
        /// </summary>
        Scroller<Certificate> GetListByGoods(Scroller<Certificate> scroller, ICollection<Expression> expressions, ICollection<SortField> sorts, IList goodsList, string goodsCriteria, Boolean orCondition);
        /// <summary>
        /// Takes the previous status, the expert and a comment alongside the certificate, and
        /// returns a Certificate rather than void, so the caller gets the resulting instance back.
        /// </summary>
        Certificate DoIssue(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus, string comment);
        Certificate DoCorrupt(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus, string comment);
        Certificate GetCertificateByRefNo(string refNo);
        void DeleteCertificate(Certificate certificate);
        IList<Certificate> GetRelatedCertificates(Certificate certificate);
        /// <summary>
        /// The two generators share the same refNrStart and refNrEnd bounds; this one yields the
        /// number as an int, the next one as a string.
        /// </summary>
        int GenerateNextReferenceNr(Arm arm, int refNrStart, int refNrEnd);
        string GenerateReferenceNr(Arm arm, int refNrStart, int refNrEnd);
        Certificate UpdateSyncCertificate(Certificate model);
        int GetCountCertificatesByStatus(Arm arm, CertificateStatus status);
        Certificate GetCertificateByBlankNr(Arm arm, string blankNr);
        JalvaTor.Framework.model.CertificateStat GetCertificateStat(IDictionary<string, Expression> expressions);
        /// <summary>
        /// isNew tells whether the record being checked is already stored, which affects how an
        /// existing match is counted: a stored record (of that id) may match only itself.
        /// </summary>
        bool CheckUniqueReferenceNo(string referenceNo, bool isNew, int id);
        IList<Object[]> GetCertificatesStatusCount(Arm arm);
        bool IsExistsUnsync(Arm arm);
        /// <summary>
        /// The count is nullable, unlike GetAllCertificateCount, which returns a long.
        /// </summary>
        int? GetUnsyncCount(Arm arm);
        /// <summary>
        /// Gives unsynchronized certificates for an Arm as text in a StringBuilder, while the next
        /// method returns them as a list.
        /// </summary>
        StringBuilder GetUnsyncCertificatesToString(Arm arm);
        IList<Certificate> GetUnsyncCertificates(Arm arm);
        Scroller<Certificate> GetListForSearch(Scroller<Certificate> scroller, IDictionary<string, Expression> expressions, ICollection<SortField> sorts);
        Certificate GetCertificateByReferenceNr(Arm arm, string refNr);
        void FillSearchCertificate(IList<Certificate> certificates);
        long GetAllCertificateCount(Arm arm);
        /// <summary>
        /// The status filter here is a raw int, not the CertificateStatus enum used by the other
        /// status methods.
        /// </summary>
        Certificate GetCertificateForChanges(Arm arm, string blankNr, string refNr, int status);
        Certificate DoReturned(Certificate certificate, Arm arm);
        /// <summary>
        /// isNew has the same meaning as in CheckUniqueReferenceNo, and the method returns a
        /// Certificate to the caller.
        /// </summary>
        Certificate ValidateBeforeSave(Certificate model, bool isNew);
    }
}
