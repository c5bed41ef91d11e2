/*
 * Chooses which ISQLHelper implementation data access gets, based on the Entity Framework
 * experimental feature in common settings. The flag is checked on each Create call, and each call
 * returns a new object.
 */
namespace PrilaDex.WebAPI.Services
{
    using PrilaDex.WebAPI.Base.Objects;
    using PrilaDex.WebAPI.Core.Interfaces;
    using PrilaDex.WebAPI.DAL;
    using PrilaDex.WebAPI.DAL.Interfaces;
    using Lorvomex.WebApi.Infrastructure;

    internal class SQLHelperFactory
    {
        private readonly ICommonSettingsProvider _commonSettingsProvider;
        private readonly SQLHelperEntityFramework _sqlHelperEntityFramework;
        private readonly IConnectionContainer _connectionContainer;

        public SQLHelperFactory(ICommonSettingsProvider commonSettingsProvider, SQLHelperEntityFramework sqlHelperEntityFramework, IConnectionContainer connectionContainer)
        {
            _commonSettingsProvider = commonSettingsProvider;
            _sqlHelperEntityFramework = sqlHelperEntityFramework;
            _connectionContainer = connectionContainer;
        }

        public ISQLHelper Create()
        {
            ISQLHelper result;
            // Any status other than Enabled selects the connection-container helper. Only Enabled
            // wraps the injected Entity Framework helper in an adapter, so every adapter shares
            // that one instance.
            if (_commonSettingsProvider.ExperimentalFeatures[FeaturesGuids.EntityFrameworkGuid].IsEnabled != Base.Enums.ExperimentalFeatureStatus.Enabled)
            {
                result = new SQLHelper(_connectionContainer);
            }
            else
            {
                result = new SQLHelperEntityFrameworkAdapter(_sqlHelperEntityFramework);
            }
            return result;
        }
    }
}
