// Stand-in for PrilaDex.OnlineLicencing (licensing library): use of licensed functionalities.
using System;
using PrilaDex.OnlineLicencing.Interfaces.Events;

namespace PrilaDex.OnlineLicencing.Interfaces
{
    public interface IFunctionalitiesUseManager
    {
        event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseStateChanged;
        event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseExpiringSoon;
        FunctionalityUseState GetFunctionalityUseState(string moduleCode, string functionalityCode);
        string GetModuleFunctionalityUseStatusMessage(string moduleCode, string functionalityCode);
        bool IsModuleFunctionalityInUse(string moduleCode, string functionalityCode);
        bool IsModuleFunctionalityRegistered(string moduleCode, string functionalityCode);
        void RegisterModuleFunctionalityUse(string moduleCode, string functionalityCode);
        void UnregisterModuleFunctionalityUse(string moduleCode, string functionalityCode);
        void UseModuleFunctionality(string moduleCode, string functionalityCode);
    }
}
