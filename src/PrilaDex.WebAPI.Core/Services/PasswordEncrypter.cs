/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, using a key derived from a fixed
 * passphrase and salt plus a fixed IV, and returns Base64 ciphertext. Encrypt and Decrypt form one
 * pair: they derive the key with PasswordDeriveBytes and use the default PKCS7 padding. Encrypt2
 * and Decrypt2 form a second pair that uses Rfc2898DeriveBytes and zero padding. The two pairs
 * derive different keys, so text from one pair cannot be decrypted by the other.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using PrilaDex.WebAPI.Base.Interfaces;

namespace PrilaDex.WebAPI.Core.Services
{
    public class PasswordEncrypter : IPasswordEncrypter
    {
        private readonly string phrase = "YOUR_PASSPHRASE";
        private readonly string salt = "YOUR_SALT_HERE";
        /// <summary>
        /// Converted with ASCII, so it must yield 16 bytes, the default Rijndael block size, or
        /// creating the encryptor or decryptor throws.
        /// </summary>
        private readonly string iv = "YOUR_16_CHAR_IV_";

        public string Decrypt(string encryptedText)
        {
            string plainText = string.Empty;

            byte[] ivBytes = Encoding.ASCII.GetBytes(iv);
            byte[] saltBytes = Encoding.ASCII.GetBytes(salt);

            // Throws FormatException on input that is not valid Base64. A wrong key or damaged
            // ciphertext makes the padding check fail with CryptographicException.
            byte[] encryptedTextBytes = Convert.FromBase64String(encryptedText);


            using (var key = new PasswordDeriveBytes(phrase, saltBytes, "SHA1", 3))
            {
                // 32 bytes gives a 256-bit key. The same phrase, salt, hash and iteration count in
                // Encrypt produce the same key.
                byte[] keyBytes = key.GetBytes(32);

                using (var rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC })
                {
                    var decryptor = rijndaelManaged.CreateDecryptor(keyBytes, ivBytes);

                    using (var memoryStream = new MemoryStream(encryptedTextBytes))
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            // The ciphertext length is an upper bound on the plaintext, since
                            // PKCS7 padding only adds bytes. decryptedByteCount cuts off the
                            // unused tail.
                            byte[] plainTextBytes = new byte[encryptedTextBytes.Length];
                            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                            plainText = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                            cryptoStream.Close();
                        }
                        memoryStream.Close();
                    }
                }
            }
            return plainText;
        }

        public string Encrypt(string plainText)
        {
            string encrypedText = string.Empty;

            byte[] ivBytes = Encoding.ASCII.GetBytes(iv);
            byte[] saltBytes = Encoding.ASCII.GetBytes(salt);

            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            using (var key = new PasswordDeriveBytes(phrase, saltBytes, "SHA1", 3))
            {
                byte[] keyBytes = key.GetBytes(32);

                using (var rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC })
                {
                    var encryptor = rijndaelManaged.CreateEncryptor(keyBytes, ivBytes);

                    using (var memoryStream = new MemoryStream())
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                            // FlushFinalBlock writes the last padded block, and reading the stream
                            // before it would miss that block. Example: a 5-byte UTF-8 text pads
                            // to one 16-byte block, which encodes to 24 Base64 characters.
                            cryptoStream.FlushFinalBlock();
                            encrypedText = Convert.ToBase64String(memoryStream.ToArray());
                            cryptoStream.Close();
                        }
                        memoryStream.Close();
                    }
                }
            }

            return encrypedText;
        }

        [Obsolete]
        public string Decrypt2(string encryptedText)
        {
            var encryptedTextBytes = Convert.FromBase64String(encryptedText);

            // No iteration count is given, so Rfc2898DeriveBytes uses its default, and this key
            // differs from the one in Decrypt.
            var keyBytes = new Rfc2898DeriveBytes(phrase, Encoding.ASCII.GetBytes(salt)).GetBytes(32);

            var decryptor = new RijndaelManaged
                            {
                                Mode = CipherMode.CBC,
                                Padding = PaddingMode.None
                            }.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(iv));

            var memoryStream = new MemoryStream(encryptedTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            var plainTextBytes = new byte[encryptedTextBytes.Length];

            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            memoryStream.Close();
            cryptoStream.Close();

            // Padding is None because Encrypt2 pads with zeros, which the cipher cannot strip.
            // TrimEnd removes them instead, along with any NUL characters the original text ended
            // with.
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());

        }

        [Obsolete]
        public string Encrypt2(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            var keyBytes = new Rfc2898DeriveBytes(phrase, Encoding.ASCII.GetBytes(salt)).GetBytes(32);

            var encryptor = new RijndaelManaged
                            {
                                Mode = CipherMode.CBC,
                                Padding = PaddingMode.Zeros
                            }.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(iv));

            byte[] cipherTextBytes;
            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    cryptoStream.FlushFinalBlock();
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }

                memoryStream.Close();
            }

            return Convert.ToBase64String(cipherTextBytes);
        }

    }
}
