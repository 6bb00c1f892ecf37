using System;
using System.Security.Cryptography;
using System.Text;

namespace BelteZo.Core.Helpers
{
    public static class EncryptionHelpers
    {
        /// <summary>
        /// AES-256 (CBC, PKCS7) of the UTF-8 text under the SHA-256 of the key, as Base64. The IV is
        /// fixed, so the same text and key always give the same result: the server matches a saved
        /// value against a later one by comparing them.
        /// </summary>
        public static string EncryptString(string key, string plainText)
        {
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            aes.IV = new byte[16];

            var plainBytes = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
            var encrypted = aes.EncryptCbc(plainBytes, aes.IV, PaddingMode.PKCS7);
            return Convert.ToBase64String(encrypted);
        }
    }
}
