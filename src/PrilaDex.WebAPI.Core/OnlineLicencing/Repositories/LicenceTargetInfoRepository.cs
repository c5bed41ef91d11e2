/*
 * Stores the installation's target info as XML text in the single TargetInfo row of the licence
 * table. Reads deserialize that text into T, and writes store the given string unchanged. Each
 * method opens and disposes its own context.
 */
using Lorvomex.WebApi.Domain.Repositories;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.OnlineLicencing;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Repositories
{
    /// <summary>
    /// Dane celu licencji (TargetInfo) zapisane jako XML w [Common].[LicencingEntities] bazy licencji.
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

        /// <summary>
        /// Returns null when the row is missing or its value is null or empty; otherwise it returns
        /// the deserialized T.
        /// </summary>
        public T GetLicence()
        {
            using var context = new OnlineLicenceDbContext(_connectionStringProvider.ConnectionString);
            var xml = context.Licence.Find(DatabaseLicenceRepository.TargetInfoKey)?.Value;
            return string.IsNullOrEmpty(xml) ? null : _xmlDeserializer.Deserialize<T>(xml);
        }

        /// <summary>
        /// Upsert: inserts the row on the first save and overwrites its value afterwards.
        /// </summary>
        public void SaveLicence(string licenceXml)
        {
            using var context = new OnlineLicenceDbContext(_connectionStringProvider.ConnectionString);
            var stored = context.Licence.Find(DatabaseLicenceRepository.TargetInfoKey);
            if (stored == null)
            {
                context.Licence.Add(new LicencingModel { Key = DatabaseLicenceRepository.TargetInfoKey, Value = licenceXml });
            }
            else
            {
                stored.Value = licenceXml;
            }
            // Commits both the insert and the change to the tracked entity. Without this call,
            // either would be lost when the context is disposed.
            context.SaveChanges();
        }
    }
}
