namespace JalvaTor.Framework.util.enumeration
{
    public static class ExtentionCertificateType
    {
        /// <summary>
        /// The certificate type the central server and the key file name for a program type.
        /// </summary>
        public static string GetType4Sync(string appType)
        {
            return string.IsNullOrEmpty(appType) ? string.Empty : appType.Trim().ToUpperInvariant();
        }
    }
}
