/*
 * Encrypts and decrypts byte arrays with AES under a key string, either the built-in one or the
 * caller's. Create hashes the string with SHA-256 into a 32-byte key, so any length works and the
 * same string always gives the same key. Encrypt puts a fresh random IV before the cipher text.
 * Decrypt takes the leading block-size bytes as that IV and decrypts the rest, so Encrypt's output
 * is read back only by Decrypt with the same key string.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// AES encryption of stored and exchanged data: the XML schemas in the database (the
    /// program's own key) and the data sent to and from the central server (the workstation's
    /// key). The IV is written before the cipher text.
    /// </summary>
    public static class AESDecryptor
    {
        private const string ProgramKey = "JalvaTor.Framework.XsdSchema";

        public static byte[] Encrypt(byte[] content)
        {
            return Encrypt(content, ProgramKey);
        }

        public static byte[] Decrypt(byte[] content)
        {
            return Decrypt(content, ProgramKey);
        }

        public static byte[] Encrypt(byte[] content, string key)
        {
            using (Aes aes = Create(key))
            using (MemoryStream result = new MemoryStream())
            {
                aes.GenerateIV();
                result.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(result, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(content, 0, content.Length);
                }
                // The CryptoStream has been disposed by here, which writes the final padded block
                // into result. Calling ToArray inside that using block would lose it.
                return result.ToArray();
            }
        }

        public static byte[] Decrypt(byte[] content, string key)
        {
            using (Aes aes = Create(key))
            {
                // AES blocks are 128 bits, so the IV is the first 16 bytes. Input shorter than
                // that makes Array.Copy throw.
                byte[] iv = new byte[aes.BlockSize / 8];
                System.Array.Copy(content, iv, iv.Length);
                aes.IV = iv;
                using (MemoryStream result = new MemoryStream())
                {
                    using (CryptoStream crypto = new CryptoStream(result, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        crypto.Write(content, iv.Length, content.Length - iv.Length);
                    }
                    return result.ToArray();
                }
            }
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
            }
            return aes;
        }
    }
}
