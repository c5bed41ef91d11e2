// Stand-in for PrilaDex.OnlineLicencing (licensing library): the application's folders.
namespace PrilaDex.OnlineLicencing.Interfaces
{
    public interface IApplicationEnvironment
    {
        string WindowsUserCompanyFolder { get; }
    }
}
