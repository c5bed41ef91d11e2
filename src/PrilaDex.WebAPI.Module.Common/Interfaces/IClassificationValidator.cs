using System.Collections.Generic;
using System.Web.Http.ModelBinding;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Module.Common.Interfaces
{
    /// <summary>
    /// Sprawdza wymiary (klasyfikacje) względem definicji wymiarów modułu; błędy dopisuje do stanu modelu.
    /// </summary>
    public partial interface IClassificationValidator
    {
        void Validate(ref ModelStateDictionary modelState, List<FilterDimensionCriteria> dimensions, string prefix);
        void Validate(ref ModelStateDictionary modelState, Dimension dimension);
        void Validate(ref ModelStateDictionary modelState, List<Dimension> dimensions);
    }
}
