/*
 * Thrown when a warehouse is missing; a null id shows as empty brackets, "[]".
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono magazynu.
    /// </summary>
    public class WarehouseNotFoundException : Exception
    {
        public WarehouseNotFoundException(int? id) : base($"Nie odnaleziono żądanego magazynu o id: [{id}].") { }
    }
}
