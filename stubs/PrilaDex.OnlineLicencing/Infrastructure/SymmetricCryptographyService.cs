// Stand-in for PrilaDex.OnlineLicencing (licensing library): SymmetricCryptographyService: AES encryption of stored licensing values.
using System;
using System.Security.Cryptography;
using System.Text;
using PrilaDex.OnlineLicencing.Interfaces;

namespace PrilaDex.OnlineLicencing.Infrastructure
{
    public class SymmetricCryptographyService : ICryptographyService
    {
        private readonly ICryptographyKeyProvider _keyProvider;

        public SymmetricCryptographyService(ICryptographyKeyProvider keyProvider)
        {
            _keyProvider = keyProvider;
        }

        public string Encrypt(string plainText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = _keyProvider.GetKey();
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    var plain = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                    var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    var all = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(all);
                }
            }
        }

        public string Decrypt(string cipherText)
        {
            var all = Convert.FromBase64String(cipherText ?? string.Empty);
            using (var aes = Aes.Create())
            {
                aes.Key = _keyProvider.GetKey();
                var iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(all, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, iv.Length, all.Length - iv.Length));
            }
        }
    }
}
