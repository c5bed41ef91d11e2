// Stand-in for PrilaDex.Common (maker's library, not served): encryption of data kept in the database.
namespace PrilaDex.Common.Interfaces.Cryptography
{
    public interface ISymmetricCryptographyService
    {
        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }
}
