using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Extensions
{
    /// <summary>
    /// Odczyt wartości wymiarów z listy wymiarów obiektu.
    /// </summary>
    public static class DimensionModelExtensions
    {
        /// <summary>Wartość (słownikowa, gdy jest) wymiaru o podanym kodzie; null, gdy kod pusty lub wymiaru brak.</summary>
        public static string GetDimensionValue(this IEnumerable<DimensionModel> dimensions, string code)
        {
            if (dimensions == null || string.IsNullOrEmpty(code))
                return null;
            var dimension = dimensions.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));
            if (dimension == null)
                return null;
            return string.IsNullOrEmpty(dimension.DictionaryValue) ? dimension.Value : dimension.DictionaryValue;
        }
    }
}
