// Stand-in for PrilaDex.Users (maker's user library, not served): the user DTO.
namespace PrilaDex.Users.Interfaces.DTO
{
    public class User
    {
        public int Id { get; set; }
    }
}
