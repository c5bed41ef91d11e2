/*
 * Carries a user's numeric id, login and full name.
 */
namespace Lorvomex.WebAPI.Module.RepX.Abstractions
{
    public class UserData
    {
        public int Id { get; set; }
        public string Login { get; set; }
        public string FullName { get; set; }
    }
}
