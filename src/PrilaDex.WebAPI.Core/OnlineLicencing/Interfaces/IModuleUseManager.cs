/*
 * Tracks the sessions that use a module's functionality and reports licence status for each module
 * and functionality code pair, plus overall licence data; every query comes in a synchronous and
 * an asynchronous form.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces
{
    public interface IModuleUseManager : IFunctionalitiesUseManager
    {
        /// <summary>
        /// A session is identified here by module code, functionality code and session Guid
        /// together.
        /// </summary>
        void RegisterSession(string moduleCode, string functionalityCode, Guid sessionGuid);
        void UnregisterSession(string moduleCode, string functionalityCode, Guid sessionGuid);
        LicenceStatus GetLicenceStatus(string moduleCode, string functionalityCode);
        Task<LicenceStatus> GetLicenceStatusAsync(string moduleCode, string functionalityCode);
        WebApiLicenceDataInfo GetWebApiLicenceDataInfo();
        /// <summary>
        /// The token defaults to none, so a caller that leaves it out cannot cancel this query.
        /// </summary>
        Task<WebApiLicenceDataInfo> GetWebApiLicenceDataInfoAsync(CancellationToken cancellationToken = default);
    }
}
