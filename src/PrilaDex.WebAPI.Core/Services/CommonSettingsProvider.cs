using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Interfaces;

namespace PrilaDex.WebAPI.Core.Services
{
    /// <summary>
    /// All settings are read once in the constructor. Later changes in the settings source are not
    /// seen by this instance.
    /// </summary>
    public class CommonSettingsProvider : ICommonSettingsProvider
    {
        private readonly ISettingsProvider settingsProvider;
        private List<string> endpoints;

        public CommonSettingsProvider(ISettingsProvider settingsProvider)
        {
            this.settingsProvider = settingsProvider;

            initialize();
        }

        /// <summary>
        /// Returns a new copy on each read, so callers cannot change the cached list. It is null
        /// when the setting returned null.
        /// </summary>
        public List<string> Endpoints => endpoints?.ToList();
        public int DictionaryBufferRefreshRateMinutes { get; private set; }
        public int ClassificationBufferRefreshRateMinutes { get; private set; }

        public string HMF_Server { get; private set; }
        public string HMF_Database { get; private set; }
        public bool HMF_Run { get; private set; }
        public bool HMF_Watchdog { get; private set; }
        public bool HMF_Develogic { get; private set; }
        public bool HMF_OSS { get; private set; }
        public bool HMF_B2BCStore { get; private set; }
        public bool HMF_Visible { get; private set; }
        public bool HMF_Altero { get; private set; }
        public int HMF_WorkMode { get; private set; }
        public int HMF_WatchdogIntervalSeconds { get; private set; }
        public int HMF_WatchdogMaxRealizationTimeSeconds { get; private set; }
        public int HMF_WatchdogMaxPingTimeSeconds { get; private set; }
        public int HMF_WatchdogRetryAfterInSeconds { get; private set; }
        public bool HMF_BtrvIsFaulty { get; private set; }


        public bool FSC_Run { get; private set; }
        public string FSC_LocalInterfaceId { get; private set; }
        public string FSC_PrinterIp { get; private set; }
        public int FSC_PrinterPort { get; private set; }
        public int FSC_PageCoding { get; private set; }
        public int FSC_Protocol { get; private set; }


        public string FKF_Server { get; private set; }
        public string FKF_Database { get; private set; }
        public bool FKF_Run { get; private set; }
        public int FKF_WorkMode { get; private set; }

        public bool EnableSwaggerUI { get; private set; }

        public Dictionary<Guid, FeatureFlag> ExperimentalFeatures { get; private set; }

        public int SessionIdleTimeoutMinutes { get; private set; }

        public string CurrentLicenceModuleCode { get; private set; }

        private void initialize()
        {
            // These keys come from nameof, so renaming one of these properties changes the key
            // that is read.
            DictionaryBufferRefreshRateMinutes = settingsProvider.GetInt(nameof(DictionaryBufferRefreshRateMinutes), 5);
            ClassificationBufferRefreshRateMinutes = settingsProvider.GetInt(nameof(ClassificationBufferRefreshRateMinutes), 5);
            EnableSwaggerUI = settingsProvider.GetBool(nameof(EnableSwaggerUI), false);

            // HMF Run defaults to true, while FSC Run and FKF Run default to false.
            HMF_Run = settingsProvider.GetBool("HMF", "Run", true);
            HMF_Watchdog = settingsProvider.GetBool("HMF", "Watchdog", false);
            HMF_Develogic = settingsProvider.GetBool("HMF", "Develogic", false);
            HMF_OSS = settingsProvider.GetBool("HMF", "Oss", false);
            HMF_B2BCStore = settingsProvider.GetBool("HMF", "B2BCStore", false);
            HMF_Visible = settingsProvider.GetBool("HMF", "Visible", false);
            HMF_Altero = settingsProvider.GetBool("HMF", "Altero", false);
            HMF_WorkMode = settingsProvider.GetInt("HMF", "WorkMode", 1);
            HMF_Server = settingsProvider.GetString("HMF", "Server");
            HMF_Database = settingsProvider.GetString("HMF", "Database");
            HMF_WatchdogIntervalSeconds = settingsProvider.GetInt("HMF", "WatchdogIntervalSeconds", 10);
            HMF_WatchdogMaxRealizationTimeSeconds = settingsProvider.GetInt("HMF", "WatchdogMaxRealizationTimeSeconds", 300);
            HMF_WatchdogMaxPingTimeSeconds = settingsProvider.GetInt("HMF", "WatchdogMaxPingTimeSeconds", 10);
            // The settings key is "WatchdogRetryRunSeconds", not the property name. Renaming
            // either side breaks the mapping.
            HMF_WatchdogRetryAfterInSeconds = settingsProvider.GetInt("HMF", "WatchdogRetryRunSeconds", 60);
            // The key is "WatchdogBtrvIsFaulty", and it defaults to true when absent.
            HMF_BtrvIsFaulty = settingsProvider.GetBool("HMF", "WatchdogBtrvIsFaulty", true);

            FSC_Run = settingsProvider.GetBool("FSC", "Run", false);
            // TryGetString is used so a missing key leaves the property null instead of setting a
            // default.
            if (settingsProvider.TryGetString("FSC", "LocalInterfaceId", out var localInterfaceId))
            {
                FSC_LocalInterfaceId = localInterfaceId;
            }

            if (settingsProvider.TryGetString("FSC", "PrinterIp", out var printerIp))
            {
                FSC_PrinterIp = printerIp;
            }
            FSC_PrinterPort = settingsProvider.GetInt("FSC", "PrinterPort", 0);
            FSC_PageCoding = settingsProvider.GetInt("FSC", "PageCoding", 0);
            FSC_Protocol = settingsProvider.GetInt("FSC", "Protocol", 1);

            FKF_Run = settingsProvider.GetBool("FKF", "Run", false);
            FKF_WorkMode = settingsProvider.GetInt("FKF", "WorkMode", 1);
            FKF_Server = settingsProvider.GetString("FKF", "Server");
            FKF_Database = settingsProvider.GetString("FKF", "Database");

            endpoints = settingsProvider.GetList("AddressMapping");
            // ToDictionary throws ArgumentException when two feature flags share an Id, so a
            // duplicate makes construction fail.
            ExperimentalFeatures = settingsProvider.GetFeatureFlagsConfiguration().ToDictionary((FeatureFlag ef) => ef.Id, (FeatureFlag ef) => ef);

            SessionIdleTimeoutMinutes = settingsProvider.GetInt(nameof(SessionIdleTimeoutMinutes), 60);

            // Depends on HMF_Run being read above: "WAH" when HMF runs, otherwise "WAF".
            CurrentLicenceModuleCode = HMF_Run ? "WAH" : "WAF";

        }

    }
}
