// Stand-in for PrilaDex.OnlineLicencing (licensing library): connection to the database holding the licence.
namespace PrilaDex.OnlineLicencing.Interfaces.Providers
{
    public interface IConnectionStringProvider
    {
        string ConnectionString { get; }
        string AdministrationConnectionString { get; }
    }
}
