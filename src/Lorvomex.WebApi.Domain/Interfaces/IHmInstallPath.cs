/*
 * Supplies an installation directory path; HmInstallPath returns empty when none is found.
 */
namespace Lorvomex.WebApi.Domain.Interfaces
{
    public interface IHmInstallPath
    {
        string Get();
    }
}
