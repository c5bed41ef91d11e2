/*
 * Maps licence records to LicenceInfo view models, either one at a time or as a list built from a
 * collection.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.ViewModels;

namespace PrilaDex.WebAPI.Interfaces.Mappers
{
    public interface ILicenceInformationMapper
    {
        LicenceInfo Map(Base.Objects.LicenceInformation lInfo);

        List<LicenceInfo> Map(ICollection<Base.Objects.LicenceInformation> licences);
    }
}
