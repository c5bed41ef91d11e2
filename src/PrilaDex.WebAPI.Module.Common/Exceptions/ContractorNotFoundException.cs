/*
 * Thrown when a contractor is missing, looked up either by id or by code.
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono kontrahenta.
    /// </summary>
    public partial class ContractorNotFoundException : Exception
    {
        /// <summary>
        /// A bare null argument fits both constructors and won't compile, so cast it to int? or
        /// string.
        /// </summary>
        public ContractorNotFoundException(int? id) : base($"Nie odnaleziono żądanego kontrahenta o id: [{id}].") { }
        public ContractorNotFoundException(string code) : base($"Nie odnaleziono żądanego kontrahenta o kodzie: [{code}].") { }
    }
}
