/*
 * Flattens every error message from all model state entries into one comma-separated string, such
 * as "a, b", or returns empty when there are none.
 */
using System.Linq;
using System.Web.Http.ModelBinding;

namespace PrilaDex.WebAPI.Core.Extensions
{
    public static class ModelStateExtensions
    {
        public static string GetErrors(this ModelStateDictionary modelState)
        {
            var errors = modelState.SelectMany(m => m.Value.Errors.Select(e => e.ErrorMessage)).ToList();
            if (!errors.Any())
                return string.Empty;

            return string.Join(", ", errors);
        }
    }
}
