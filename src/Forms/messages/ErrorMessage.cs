using System;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using log4net;

namespace JalvaTor.Carnet.Forms.messages
{
    /// <summary>
    /// Message boxes of the program. Titles and messages are resource keys; a text that is no
    /// key is shown as it is.
    /// </summary>
    public static class ErrorMessage
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ErrorMessage));

        public static void Show(string titleKey, string messageKey)
        {
            MessageBox.Show(GetText(messageKey), GetText(titleKey), MessageBoxButtons.OK,
                titleKey == "message_warning" ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
        }

        /// <summary>Shows the message and logs it.</summary>
        public static void ShowAndLog(string titleKey, string messageKey)
        {
            log.Error(GetText(messageKey));
            Show(titleKey, messageKey);
        }

        public static void ShowAndLog(string messageKey, Exception ex)
        {
            ShowAndLog("message_error", messageKey, ex);
        }

        /// <summary>
        /// Shows the message with the reason the exception gives, and logs the whole exception.
        /// </summary>
        public static void ShowAndLog(string titleKey, string messageKey, Exception ex)
        {
            log.Error(GetText(messageKey), ex);
            string text = GetText(messageKey);
            if (ex != null && !string.IsNullOrEmpty(ex.Message) && ex.Message != messageKey)
            {
                text += Environment.NewLine + GetText(ex.Message);
            }
            MessageBox.Show(text, GetText(titleKey), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows what is wrong with the certificate (a key or the server's text), with the offer
        /// to open it in the editor of the list.
        /// </summary>
        public static void ShowCertificateInvalid(string titleKey, string content, int certificateId, FrmCertificates owner)
        {
            using (FrmMessageCertificateInvalid form = new FrmMessageCertificateInvalid(titleKey, content, certificateId, owner))
            {
                form.ShowDialog(owner);
            }
        }

        private static string GetText(string key)
        {
            IGlobalResourceManager resources = GlobalContextService.GetGlobalResourseManager();
            return resources == null || key == null ? key : resources.GetString(key);
        }
    }
}
