// Stand-in for PrilaDex.OnlineLicencing (licensing library): SymmetricAlgorithmKeyProvider: a key bound to this machine for stored licensing values.
using System;
using System.Security.Cryptography;
using System.Text;
using PrilaDex.OnlineLicencing.Interfaces;

namespace PrilaDex.OnlineLicencing.Infrastructure
{
    public class SymmetricAlgorithmKeyProvider : ICryptographyKeyProvider
    {
        public byte[] GetKey()
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes("PrilaDex.OnlineLicencing|" + Environment.MachineName));
        }
    }
}
