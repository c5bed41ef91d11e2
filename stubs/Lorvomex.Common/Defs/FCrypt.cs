// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Defs.FCrypt (symmetric text encryption).
using System;
using System.Security.Cryptography;
using System.Text;

namespace Lorvomex.Common.Defs
{
    public static class FCrypt
    {
        public static class Symmetric
        {
            private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Lorvomex.Common.FCrypt.Symmetric"));

            public static IResult EncryptString(ref string text)
            {
                var result = new CResult();
                try
                {
                    using (var aes = Aes.Create())
                    {
                        aes.Key = Key;
                        aes.GenerateIV();
                        using (var encryptor = aes.CreateEncryptor())
                        {
                            var plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
                            var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                            var all = new byte[aes.IV.Length + cipher.Length];
                            Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                            Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                            text = Convert.ToBase64String(all);
                        }
                    }
                }
                catch (Exception ex)
                {
                    result.Add(ex);
                }
                return result;
            }
        }
    }
}
