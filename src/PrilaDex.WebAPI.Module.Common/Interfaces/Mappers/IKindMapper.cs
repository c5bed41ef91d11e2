/*
 * Maps kinds to Kind view models, either from one CRodzaje object or from a list of KindModel
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.HMF.Objects;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie rodzajów.
    /// </summary>
    public partial interface IKindMapper
    {
        Kind Map(CRodzaje rodzaj);
        List<Kind> Map(List<KindModel> models);
    }
}
