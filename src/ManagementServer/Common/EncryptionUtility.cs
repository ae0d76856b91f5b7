using System;
using System.Security.Cryptography;
using System.Text;

namespace ManagementServer.Encryption
{
    /// <summary>
    /// Encrypts the secrets (passwords, secret keys) that the management server and the agent
    /// exchange: AES with a key and IV derived from a fixed passphrase, as Base64 text. The same
    /// plain text always gives the same cipher text. Null or empty in gives empty out.
    /// </summary>
    public static class EncryptionUtility
    {
        private const string PassPhrase = "ManagementServer.Agent.Service";

        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("Backup Client Agent Service");

        /// <summary>
        /// Encrypts plain text to Base64. A null passPhrase uses the class's own.
        /// </summary>
        public static string Encrypt(string plainText, string passPhrase = null)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return string.Empty;
            }

            using (var aes = CreateAes(passPhrase))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plainBytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
            }
        }

        /// <summary>
        /// Decrypts Base64 text made by Encrypt. A null passPhrase uses the class's own.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase = null)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return string.Empty;
            }

            using (var aes = CreateAes(passPhrase))
            using (var decryptor = aes.CreateDecryptor())
            {
                var cipherBytes = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length));
            }
        }

        private static Aes CreateAes(string passPhrase)
        {
            using (var deriveBytes = new Rfc2898DeriveBytes(passPhrase ?? PassPhrase, Salt, 1000))
            {
                var aes = Aes.Create();
                aes.Key = deriveBytes.GetBytes(32);
                aes.IV = deriveBytes.GetBytes(16);
                return aes;
            }
        }
    }
}
