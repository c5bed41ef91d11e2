/*
 * Two-way conversion of passwords between plain and encrypted string forms.
 */
namespace PrilaDex.WebAPI.Base.Interfaces
{
    public interface IPasswordEncrypter
    {
        string Encrypt(string plain);

        string Decrypt(string encrypted);
    }
}
