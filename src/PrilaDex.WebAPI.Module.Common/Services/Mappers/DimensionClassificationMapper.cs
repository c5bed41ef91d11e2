/*
 * Maps dimension definition rows to view models, turning Oid into Id and copying code, name and
 * type. The elements are not carried over, and a null list maps to null.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Mapowanie definicji wymiarów.
    /// </summary>
    public partial class DimensionClassificationMapper : IDimensionClassificationMapper
    {
        public List<DimensionClassification> Map(List<DimensionClassificationModel> models)
        {
            return models?.Select(x => new DimensionClassification { Id = x.Oid, Code = x.Code, Name = x.Name, Type = x.Type }).ToList();
        }
    }
}
