using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.Forms.admin.synchronization
{
    /// <summary>
    /// Import of the workstation's certificates from the file the synchronisation window
    /// downloaded from the central database ("From CDB"): the file is decrypted with the
    /// workstation's key and each certificate is stored as synced.
    /// </summary>
    public class FrmImportDataFromCdb : Form
    {
        public delegate void ImoportFromCbdFinishedEventHandler(object sender, RestoreFromCbdFinishedEventArgs e);

        public event ImoportFromCbdFinishedEventHandler ImoportFromCbdFinished;

        private readonly TextBox tbFile = new TextBox();

        public FrmImportDataFromCdb()
        {
            Text = "Импорт из ЦБД";
            ClientSize = new System.Drawing.Size(520, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Файл данных ЦБД:", Location = new System.Drawing.Point(10, 12), AutoSize = true });
            tbFile.SetBounds(120, 10, 350, 20);
            tbFile.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "download", "DataFromServer.cod");
            Controls.Add(tbFile);
            Button btnBrowse = new Button { Text = "...", Bounds = new System.Drawing.Rectangle(476, 8, 30, 23) };
            btnBrowse.Click += btnBrowse_Click;
            Button btnImport = new Button { Text = "Импорт", Bounds = new System.Drawing.Rectangle(350, 45, 75, 25) };
            btnImport.Click += btnImport_Click;
            Button btnCancel = new Button { Text = "Отмена", Bounds = new System.Drawing.Rectangle(431, 45, 75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnBrowse, btnImport, btnCancel });
            CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "COD|*.cod", FileName = tbFile.Text };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                tbFile.Text = dialog.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                List<Certificate> certificates = Import(tbFile.Text);
                DialogResult = DialogResult.OK;
                if (ImoportFromCbdFinished != null)
                {
                    ImoportFromCbdFinished(this, new RestoreFromCbdFinishedEventArgs(certificates));
                }
                Close();
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog("error_import_fromcdb", ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_import_fromcdb", ex);
            }
        }

        /// <summary>Stores the file's certificates for the current workstation.</summary>
        private static List<Certificate> Import(string fileName)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            byte[] data = AESDecryptor.Decrypt(File.ReadAllBytes(fileName), arm.ArmIcod.IcodInfo.armKey);
            XElement packet = XElement.Load(new MemoryStream(data));
            XmlSerializer serializer = new XmlSerializer(typeof(Certificate));
            List<Certificate> certificates = new List<Certificate>();
            foreach (XElement element in packet.Elements("certificate"))
            {
                Certificate certificate = (Certificate)serializer.Deserialize(element.CreateReader());
                certificate.Id = 0;
                certificate.Arm = arm;
                DateTime created = certificate.Created;
                CertificateManager.Instance.createModel(certificate);
                certificate.Created = created;
                CertificateManager.Instance.UpdateSyncCertificate(certificate);
                certificates.Add(certificate);
            }
            return certificates;
        }
    }
}
