// Stand-in for PrilaDex.OnlineLicencing (licensing library): ProxyFunctionalitiesUseManager (registered by the project, then replaced by its own proxy).
using System;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Enums;
using PrilaDex.OnlineLicencing.Interfaces.Events;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class ProxyFunctionalitiesUseManager : IFunctionalitiesUseManager
    {
        private readonly IFunctionalitiesUseManager _local;
        private readonly IFunctionalitiesUseManager _external;
        private readonly IExternalLicenceConfiguration _configuration;

        public ProxyFunctionalitiesUseManager(IFunctionalitiesUseManager local, IFunctionalitiesUseManager external, IExternalLicenceConfiguration configuration)
        {
            _local = local;
            _external = external;
            _configuration = configuration;
        }

        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseStateChanged
        {
            add { _local.FunctionalitiesUseStateChanged += value; _external.FunctionalitiesUseStateChanged += value; }
            remove { _local.FunctionalitiesUseStateChanged -= value; _external.FunctionalitiesUseStateChanged -= value; }
        }

        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseExpiringSoon
        {
            add { _local.FunctionalitiesUseExpiringSoon += value; _external.FunctionalitiesUseExpiringSoon += value; }
            remove { _local.FunctionalitiesUseExpiringSoon -= value; _external.FunctionalitiesUseExpiringSoon -= value; }
        }

        private IFunctionalitiesUseManager Resolve(string moduleCode) =>
            _configuration.GetInitialLicenceSource(moduleCode) == LicenceSource.External && _configuration.IsInitialExternalLicence ? _external : _local;

        public FunctionalityUseState GetFunctionalityUseState(string moduleCode, string functionalityCode) => Resolve(moduleCode).GetFunctionalityUseState(moduleCode, functionalityCode);

        public string GetModuleFunctionalityUseStatusMessage(string moduleCode, string functionalityCode) => Resolve(moduleCode).GetModuleFunctionalityUseStatusMessage(moduleCode, functionalityCode);

        public bool IsModuleFunctionalityInUse(string moduleCode, string functionalityCode) => Resolve(moduleCode).IsModuleFunctionalityInUse(moduleCode, functionalityCode);

        public bool IsModuleFunctionalityRegistered(string moduleCode, string functionalityCode) => Resolve(moduleCode).IsModuleFunctionalityRegistered(moduleCode, functionalityCode);

        public void RegisterModuleFunctionalityUse(string moduleCode, string functionalityCode) => Resolve(moduleCode).RegisterModuleFunctionalityUse(moduleCode, functionalityCode);

        public void UnregisterModuleFunctionalityUse(string moduleCode, string functionalityCode) => Resolve(moduleCode).UnregisterModuleFunctionalityUse(moduleCode, functionalityCode);

        public void UseModuleFunctionality(string moduleCode, string functionalityCode) => Resolve(moduleCode).UseModuleFunctionality(moduleCode, functionalityCode);
    }
}
