/*
 * Copies licence records into LicenceInfo view models field for field, either singly or as a list.
 * A null input gives null at both levels.
 */
using PrilaDex.WebAPI.Base.Interfaces.Mappers;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Interfaces.Mappers;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Services.Mappers
{
    public class LicenceInformationMapper : ILicenceInformationMapper
    {
        public LicenceInfo Map(Base.Objects.LicenceInformation lInfo)
        {
            if (lInfo == null)
            {
                return null;
            }
            return new LicenceInfo
            {
                Module = lInfo.Module,
                Feature = lInfo.Feature,
                ValueInt = lInfo.ValueInt,
                ValueDecimal = lInfo.ValueDecimal,
                ValueBool = lInfo.ValueBool,
                ValueString = lInfo.ValueString,
                ValueDateTime = lInfo.ValueDateTime,
                ValueObject = lInfo.ValueObject,
            };
        }


        /// <summary>
        /// A null collection yields null, not an empty list. A null element maps to a null entry,
        /// so the result keeps the input's count and enumeration order; two inputs, one of them
        /// null, give a two-entry list with one null.
        /// </summary>
        public List<LicenceInfo> Map(ICollection<Base.Objects.LicenceInformation> licences)
        {
            if (licences == null)
            {
                return null;
            }
            List<LicenceInfo> result = new List<LicenceInfo>();
            foreach (var item in licences)
            {
                result.Add(Map(item));
            }
            return result;
        }
    }
}
