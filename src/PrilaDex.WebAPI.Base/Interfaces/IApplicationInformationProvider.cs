/*
 * Contract for supplying a sequence of ApplicationInformation entries.
 */
using System.Collections.Generic;

using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    public interface IApplicationInformationProvider
    {
        IEnumerable<ApplicationInformation> AppsInfo();
    }
}
