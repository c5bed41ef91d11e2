/*
 * Thrown when a product is missing, looked up by id, by code, or by both.
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono towaru.
    /// </summary>
    public partial class ProductNotFoundException : Exception
    {
        /// <summary>
        /// A bare null argument fits both this overload and the code overload, so cast it.
        /// </summary>
        public ProductNotFoundException(int? id) : base($"Nie odnaleziono żądanego towaru o id: [{id}].") { }
        public ProductNotFoundException(string code) : base($"Nie odnaleziono żądanego towaru o kodzie: [{code}].") { }
        /// <summary>
        /// Used for lookups by both values; either one may be null and then shows as "[]".
        /// </summary>
        public ProductNotFoundException(int? id, string code) : base($"Nie odnaleziono żądanego towaru o id: [{id}] i/lub kodzie: [{code}].") { }
    }
}
