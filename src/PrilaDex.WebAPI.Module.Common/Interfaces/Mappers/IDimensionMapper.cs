/*
 * Maps an object's dimension values between DimensionModel rows and Dimension view models, both
 * one at a time and as lists.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie wartości wymiarów.
    /// </summary>
    public partial interface IDimensionMapper
    {
        List<Dimension> Map(List<DimensionModel> models);
        /// <summary>
        /// Only the direction from view model to row has a single-item form; the direction from row
        /// to view model works on lists only.
        /// </summary>
        DimensionModel Map(Dimension dimension);
        List<DimensionModel> Map(List<Dimension> dimensions);
    }
}
