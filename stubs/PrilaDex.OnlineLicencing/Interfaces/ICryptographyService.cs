// Stand-in for PrilaDex.OnlineLicencing (licensing library): encryption of stored licensing values.
namespace PrilaDex.OnlineLicencing.Interfaces
{
    public interface ICryptographyService
    {
        string Encrypt(string plainText);
        string Decrypt(string cipherText);
    }
}
