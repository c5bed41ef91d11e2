/*
 * Contract for a pluggable API module, which exposes a name, a version, a setup step and a licence
 * check.
 */
using System;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface IApiModule
    {
        string ModuleName { get; }
        Version ModuleVersion { get; }
        void Configure();
        bool GetLicence();
    }
}
