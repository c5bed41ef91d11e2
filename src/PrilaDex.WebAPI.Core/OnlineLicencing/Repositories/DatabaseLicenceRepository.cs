using System.Threading.Tasks;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Repositories
{
    /// <summary>
    /// Licencja zapisana w [Common].[LicencingEntities] bazy wskazanej przez dostawcę połączenia kontenera (lokalnego lub zewnętrznego).
    /// Klucz "Licence" przechowuje licencję, "TargetInfo" - identyfikator instalacji, pozostałe - konfigurację.
    /// Zapisana wartość jest zwracana dopiero po zdekodowaniu i sprawdzeniu podpisu przez <see cref="ILicenceDecoder"/>.
    /// </summary>
    public class DatabaseLicenceRepository : IExtendedDbLicenceRepository
    {
        /// <summary>
        /// These keys are shared by DatabaseConfigurationReader and LicenceTargetInfoRepository to
        /// pick out or skip their rows.
        /// </summary>
        public const string LicenceKey = "Licence";
        public const string TargetInfoKey = "TargetInfo";

        private readonly IConnectionStringProvider _connectionStringProvider;
        private readonly ILicenceDecoder _licenceDecoder;

        public DatabaseLicenceRepository(IConnectionStringProvider connectionStringProvider, ILicenceDecoder licenceDecoder)
        {
            _connectionStringProvider = connectionStringProvider;
            _licenceDecoder = licenceDecoder;
        }

        public string GetLicence()
        {
            // A new context is created and disposed on each call; nothing is cached between reads.
            using var context = CreateDbContext();
            return Decode(context.Licence.Find(LicenceKey));
        }

        public async Task<string> GetLicenceAsync()
        {
            using var context = CreateDbContext();
            return Decode(await context.Licence.FindAsync(LicenceKey).ConfigureAwait(false));
        }

        /// <summary>
        /// Overridable so a derived class can supply its own context.
        /// </summary>
        protected virtual OnlineLicenceDbContext CreateDbContext() => new OnlineLicenceDbContext(_connectionStringProvider.ConnectionString);

        /// <summary>
        /// A missing row or a null value gives null without calling the decoder.
        /// </summary>
        private string Decode(LicencingModel stored) => stored?.Value == null ? null : _licenceDecoder.Decode(stored.Value);
    }
}
