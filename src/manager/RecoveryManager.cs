using System;
using System.IO;
using System.Text;
using JalvaTor.Carnet.util.xml;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.manager
{
    /// <summary>
    /// The synchronisation without a connection: every certificate of the workstation in one
    /// file for the central office, encrypted with the workstation's key.
    /// </summary>
    public class RecoveryManager
    {
        /// <summary>Writes "&lt;chamber&gt;_&lt;workstation&gt;_&lt;date&gt;.cod" into the folder.</summary>
        public void SaveSynchronizationFile(Arm arm, string folder)
        {
            string packet = XmlBuilder.BuildCertificatePackageForLocalFile(new CertificateManager().GetListForUploadInFile(arm), arm);
            string file = Path.Combine(folder, arm.Belmevel.BelmevelNr + "_" + arm.Idx.ToString("00") + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".cod");
            try
            {
                File.WriteAllBytes(file, AESDecryptor.Encrypt(Encoding.UTF8.GetBytes(packet), arm.ArmIcod.IcodInfo.armKey));
            }
            catch (Exception ex)
            {
                throw new AppException("error_infile_savedata", ex);
            }
        }
    }
}
