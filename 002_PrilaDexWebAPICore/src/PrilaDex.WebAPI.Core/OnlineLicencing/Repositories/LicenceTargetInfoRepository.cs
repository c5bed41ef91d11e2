using Lorvomex.WebApi.Domain.Repositories;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.OnlineLicencing;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Repositories
{
    /// <summary>
    /// Dane celu licencji (TargetInfo) zapisane jako XML w bazie danych licencji.
    /// </summary>
    public class LicenceTargetInfoRepository<T> : ILicenceRepository<T> where T : class
    {
        private readonly IConnectionStringProvider _connectionStringProvider;
        private readonly IXmlDeserializer _xmlDeserializer;

        public LicenceTargetInfoRepository(IConnectionStringProvider connectionStringProvider, IXmlDeserializer xmlDeserializer)
        {
            _connectionStringProvider = connectionStringProvider;
            _xmlDeserializer = xmlDeserializer;
        }

        public T GetLicence()
        {
            var xml = LicencingTable.ReadValue(_connectionStringProvider.ConnectionString, LicencingTable.TargetInfoKey);
            return string.IsNullOrEmpty(xml) ? null : _xmlDeserializer.Deserialize<T>(xml);
        }

        public void SaveLicence(string licenceXml) =>
            LicencingTable.WriteValue(_connectionStringProvider.ConnectionString, LicencingTable.TargetInfoKey, licenceXml);
    }
}
