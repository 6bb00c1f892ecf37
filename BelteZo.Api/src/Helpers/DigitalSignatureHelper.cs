using System;
using System.Security.Cryptography;
using System.Text;

namespace BelteZo.Api
{
    /// <summary>
    /// RSA signatures (SHA-256, PKCS#1 v1.5) over the UTF-8 text of a JSON body, in Base64; keys
    /// are PEM text.
    /// </summary>
    public static class DigitalSignatureHelper
    {
        public static string CalculateDigitalSignature(string json, string privateKey)
        {
            using var rsa = RSA.Create();
            rsa.ImportFromPem(privateKey);

            var signature = rsa.SignData(Encoding.UTF8.GetBytes(json), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return Convert.ToBase64String(signature);
        }

        public static bool VerifyDigitalSignature(string json, string signature, string publicKey)
        {
            using var rsa = RSA.Create();
            rsa.ImportFromPem(publicKey);

            return rsa.VerifyData(Encoding.UTF8.GetBytes(json), Convert.FromBase64String(signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
    }
}
