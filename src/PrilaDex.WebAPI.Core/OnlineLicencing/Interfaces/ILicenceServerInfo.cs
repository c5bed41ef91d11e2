/*
 * Gives the server and database names used for licensing, and whether the licence is external.
 */
namespace PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces
{
    public interface ILicenceServerInfo
    {
        string ServerName { get; }
        string DatabaseName { get; }
        bool IsExternalLicence { get; }
    }
}
