/*
 * Immutable user identity of numeric id, login and full name, fixed by the constructor because the
 * properties are get-only.
 */
namespace PrilaDex.WebAPI.Base.Objects
{
    public class CurrentUserInformation
    {
        public CurrentUserInformation(int id, string login, string fullName)
        {
            Id = id;
            Login = login;
            FullName = fullName;
        }

        public int Id { get; }
        public string Login { get; }
        public string FullName { get; }
    }
}
