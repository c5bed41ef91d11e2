/*
 * Read-only shared settings: buffer refresh intervals in minutes, a Swagger UI toggle, run flags
 * and work modes for each integration, server and database names, watchdog timings in seconds,
 * fiscal printer connection values, the session idle timeout, the licence module code and
 * experimental feature flags keyed by Guid.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface ICommonSettingsProvider
    {
        int DictionaryBufferRefreshRateMinutes { get; }
        int ClassificationBufferRefreshRateMinutes { get; }
        bool EnableSwaggerUI { get; }
        bool HMF_Run { get; }
        bool HMF_Watchdog { get; }
        bool HMF_Visible { get; }
        bool HMF_Altero { get; }
        int HMF_WorkMode { get; }
        bool FKF_Run { get; }
        int FKF_WorkMode { get; }
        List<string> Endpoints { get; }
        string HMF_Server { get; }
        string HMF_Database { get; }
        string FKF_Database { get; }
        string FKF_Server { get; }
        bool HMF_Develogic { get; }
        bool HMF_B2BCStore { get; }
        bool HMF_OSS { get; }
        int HMF_WatchdogIntervalSeconds { get; }
        int HMF_WatchdogMaxRealizationTimeSeconds { get; }
        int HMF_WatchdogMaxPingTimeSeconds { get; }
        int HMF_WatchdogRetryAfterInSeconds { get; }
        bool HMF_BtrvIsFaulty { get; }
        bool FSC_Run { get; }
        string FSC_LocalInterfaceId { get; }
        string FSC_PrinterIp { get; }
        int FSC_PrinterPort { get; }
        int FSC_PageCoding { get; }
        int FSC_Protocol { get; }
        int SessionIdleTimeoutMinutes { get; }
        string CurrentLicenceModuleCode { get; }
       
        /// <summary>
        /// Indexing a Dictionary with a Guid it lacks throws KeyNotFoundException, so lookups of
        /// optional flags need TryGetValue or ContainsKey.
        /// </summary>
        Dictionary<System.Guid, FeatureFlag> ExperimentalFeatures { get; }
    }
}
