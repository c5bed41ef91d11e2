/*
 * Thrown when a contractor kind is missing; a null id shows as empty brackets, "[]".
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono rodzaju kontrahenta.
    /// </summary>
    public partial class ContractorKindNotFoundException : Exception
    {
        public ContractorKindNotFoundException(int? id) : base($"Nie odnaleziono żądanego rodzaju kontrahenta o id: [{id}].") { }
    }
}
