using System;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.exception;
using ValidateCertificate = JalvaTor.Carnet.util.xml.PojoClasses.ValidateCertificate;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Carnet.util.exception
{
    /// <summary>The central server offers a newer program version (NewVerion).</summary>
    public class AppSyncNewVersion : AppException
    {
        public string NewVerion { get; private set; }

        public AppSyncNewVersion(string key, string newVersion) : base(key)
        {
            NewVerion = newVersion;
        }
    }

    /// <summary>Changes of the central server name certificates this workstation does not hold.</summary>
    public class AppSyncCertificateChangeException : AppSyncException
    {
        private readonly IList<CertificateChange> changes;

        public AppSyncCertificateChangeException(string key, IList<CertificateChange> changes) : base(key)
        {
            this.changes = changes;
        }

        /// <summary>One line per change that found no certificate.</summary>
        public StringBuilder GetErrorString()
        {
            StringBuilder text = new StringBuilder();
            foreach (CertificateChange change in changes)
            {
                text.AppendFormat("{0} ({1}): {2} -> {3} {4}", change.oldReferenceNo, change.oldBlankNoStr,
                                  change.oldStatus, change.newReferenceNo, change.newStatus).AppendLine();
            }
            return text;
        }
    }

    /// <summary>
    /// The central database found the certificate invalid: its reasons, and what could not be
    /// done because of them (OperationErrorMessage).
    /// </summary>
    public class AppSyncValidateException : AppSyncException
    {
        private readonly ValidateCertificate validateCertificate;

        public string OperationErrorMessage { get; set; }

        public AppSyncValidateException(string message, ValidateCertificate validateCertificate) : base(message)
        {
            this.validateCertificate = validateCertificate;
        }

        /// <summary>The operation that failed, the message, then the server's reasons, one a line.</summary>
        public string GetErrorDescription()
        {
            StringBuilder text = new StringBuilder();
            if (!String.IsNullOrEmpty(OperationErrorMessage))
                text.AppendLine(OperationErrorMessage);
            text.AppendLine(Message);
            if (validateCertificate != null)
                text.Append(validateCertificate.GetErrorString);
            return text.ToString().TrimEnd();
        }
    }

    /// <summary>No free reference number is left in the workstation's range.</summary>
    public class ReferenceNrGenerateException : AppException
    {
        public ReferenceNrGenerateException(string key) : base(key) { }
    }
}
