/*
 * Thrown when a product kind is missing; a null id shows as empty brackets, "[]".
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono rodzaju towaru.
    /// </summary>
    public partial class ProductKindNotFoundException : Exception
    {
        public ProductKindNotFoundException(int? id) : base($"Nie odnaleziono żądanego rodzaju towaru o id: [{id}].") { }
    }
}
