using System;
using System.Collections.Generic;
using System.IO;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.npoi;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.action
{
    /// <summary>What the certificate editor asks of the certificates' action.</summary>
    public partial class CertificateListAction
    {
        /// <summary>
        /// Stores the certificate the editor holds: the checks before saving (a reference number of
        /// its own, at least one country, the issue date), a new row when it has none, then the
        /// row's content with its XML.
        /// </summary>
        public Certificate SaveCertificateFromEditor(Certificate certificate)
        {
            CertificateManager manager = CertificateManager.Instance;
            bool isNew = certificate.Id == 0;
            manager.ValidateBeforeSave(certificate, isNew);
            if (isNew)
                manager.createModel(certificate);
            return manager.updateModel(certificate);
        }

        /// <summary>
        /// The goods lines of an Excel 97-2003 (.xls) file's first sheet replace those of the
        /// certificate, which is returned. Columns A to F: number, description, pieces, weight,
        /// value, country code. Empty rows are skipped, and so are heading rows above the first
        /// line (rows whose number and pieces are both no numbers).
        /// </summary>
        public Certificate ImportCertificateItemFromExcel(string fileName, Certificate certificate)
        {
            if (!".xls".Equals(Path.GetExtension(fileName), StringComparison.OrdinalIgnoreCase))
                throw new AppException("error_import_excel_xlsonly");
            XlsReader reader = new XlsReader(new FileInfo(fileName));
            List<CertificateItem> items = new List<CertificateItem>();
            for (int row = 0; row < reader.RowCount; row++)
            {
                CertificateItem item = new CertificateItem
                {
                    ItemOrder = reader.GetCellText(row, 0),
                    Title = reader.GetCellText(row, 1),
                    ItemCount = reader.GetCellText(row, 2),
                    Weight = reader.GetCellText(row, 3),
                    Cost = reader.GetCellText(row, 4),
                    Country = reader.GetCellText(row, 5)
                };
                bool heading = items.Count == 0 && item.ItemOrderFrom == 0 && item.IitemCount == 0;
                if (!item.IsEmptyString() && !heading)
                    items.Add(item);
            }
            if (items.Count == 0)
                throw new AppException("error_import_excel_noitems");
            certificate.Items = items;
            return certificate;
        }

        /// <summary>
        /// The SIM project as the certificate being edited: its content, with the edited
        /// certificate's blank and reference numbers, as a draft of this workstation and expert;
        /// when the blank is already stored, on its row (and creation date), so that saving
        /// replaces it. A carnet workstation has one kind of certificate, so the program type
        /// changes nothing.
        /// </summary>
        public Certificate SimDocumentPrepare(Certificate document, string blankNo, string referenceNo, string appType)
        {
            if (document == null)
                throw new AppException("error_sync_##_simprojectresponseisempty");
            Certificate certificate = (Certificate)document.Clone();
            Certificate draft = getNewModel();
            Certificate stored = draft.Arm == null ? null : CertificateManager.Instance.GetByBlankNr(draft.Arm, blankNo);
            certificate.Id = stored == null ? 0 : stored.Id;
            certificate.Created = stored == null ? draft.Created : stored.Created;
            certificate.Arm = draft.Arm;
            certificate.Expert = draft.Expert;
            certificate.BelmevelInfo = draft.BelmevelInfo;
            certificate.BelmevelCity = draft.BelmevelCity;
            certificate.BlankNo = blankNo;
            certificate.ReferenceNo = referenceNo;
            certificate.CertificateStatus = CertificateStatus.New;
            return certificate;
        }
    }
}
