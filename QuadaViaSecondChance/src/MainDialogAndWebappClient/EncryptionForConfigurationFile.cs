using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuadaVia.SecondChance.BrandingNS;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    /// AES-256-CBC with a random IV per text, written as Base64 (ASCII only, one byte per char), for
    /// kb4ucconfig.xml and for settings and replies that go into log files.
    /// </summary>
    public class EncryptionForConfigurationFile
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(Branding.MsiUpgradeCode + Branding.NamespacePrefix));

        public string EncryptString(string plainText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                    byte[] cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                    byte[] result = new byte[aes.IV.Length + cipherBytes.Length];
                    aes.IV.CopyTo(result, 0);
                    cipherBytes.CopyTo(result, aes.IV.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>
        /// Throws on text that was not written by EncryptString (bad Base64, wrong padding), so a
        /// damaged file is noticed by its reader.
        /// </summary>
        public string DecryptString(string cipherText)
        {
            byte[] data = Convert.FromBase64String(cipherText.Trim());
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
            }
        }

        public string EncryptForLogging(string text)
        {
            return EncryptString(text ?? string.Empty);
        }
    }
}
