/*
 * Maps dimension values between rows and view models, copying code, name, type, plain value and
 * dictionary value. A null list maps to null, and the single-item overload returns null for null.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Mapowanie wartości wymiarów.
    /// </summary>
    public partial class DimensionMapper : IDimensionMapper
    {
        public List<Dimension> Map(List<DimensionModel> models)
        {
            return models?.Select(x => new Dimension { Code = x.Code, Name = x.Name, Type = x.Type, Value = x.Value, DictionaryValue = x.DictionaryValue }).ToList();
        }

        public DimensionModel Map(Dimension dimension)
        {
            if (dimension == null)
                return null;
            return new DimensionModel { Code = dimension.Code, Name = dimension.Name, Type = dimension.Type, Value = dimension.Value, DictionaryValue = dimension.DictionaryValue };
        }

        public List<DimensionModel> Map(List<Dimension> dimensions)
        {
            // The list overload reuses the single-item mapping, so null items in the list become
            // null entries instead of failing.
            return dimensions?.Select(Map).ToList();
        }
    }
}
