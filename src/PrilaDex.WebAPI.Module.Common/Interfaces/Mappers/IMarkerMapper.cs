/*
 * Maps marker rows to Marker view models, list to list.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie znaczników.
    /// </summary>
    public partial interface IMarkerMapper
    {
        List<Marker> Map(List<MarkerModel> models);
    }
}
