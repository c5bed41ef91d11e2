/*
 * Turns a list of marker models into Marker view models, keeping only Oid as Id and Name.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Mapowanie znaczników.
    /// </summary>
    public partial class MarkerMapper : IMarkerMapper
    {
        public List<Marker> Map(List<MarkerModel> models)
        {
            // A null list gives null, not an empty list.
            return models?.Select(x => new Marker { Id = x.Oid, Name = x.Name }).ToList();
        }
    }
}
