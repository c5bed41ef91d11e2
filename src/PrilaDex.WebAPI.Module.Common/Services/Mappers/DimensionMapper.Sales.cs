/*
 * Maps position dimension values both ways between rows and view models, pairing PositionOid with
 * PositionId and copying code, name, type, plain value and dictionary value as they are. A null
 * list maps to null. These overloads differ from the plain dimension mappings of the same class
 * only by list element type.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    public partial class DimensionMapper
    {
        public List<PositionDimension> Map(List<PositionDimensionModel> models)
        {
            return models?.Select(x => new PositionDimension { PositionId = x.PositionOid, Code = x.Code, Name = x.Name, Type = x.Type, Value = x.Value, DictionaryValue = x.DictionaryValue }).ToList();
        }

        public List<PositionDimensionModel> Map(List<PositionDimension> dimensions)
        {
            return dimensions?.Select(x => new PositionDimensionModel { PositionOid = x.PositionId, Code = x.Code, Name = x.Name, Type = x.Type, Value = x.Value, DictionaryValue = x.DictionaryValue }).ToList();
        }
    }
}
