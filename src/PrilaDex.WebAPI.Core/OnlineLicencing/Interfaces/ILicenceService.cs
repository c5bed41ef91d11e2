/*
 * Licence queries: list the available licences synchronously or asynchronously, fetch one module's
 * licence, check whether a module code is licensed or expired, serialise licence data to XML and
 * return the licence info entries for a module.
 */
using System.Collections.Generic;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.WebAPI.Interface.ViewModels;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces
{
    public interface ILicenceService
    {
        IEnumerable<Licence> AvailableLicences();
        Task<IEnumerable<Licence>> AvailableLicencesAsync(CancellationToken cancellationToken);
        Licence GetModuleLicence(string moduleCode);
        bool IsModuleLicenced(string moduleCode);
        /// <summary>
        /// The parameter is an untyped object, so the implementer decides which licence data types
        /// it accepts.
        /// </summary>
        string GetXml(object licenceData);
        bool IsModuleExpired(string moduleCode);
        string TargetId { get; }
        List<LicenceInfo> GetLicenceInfos(string moduleCode);
    }
}
