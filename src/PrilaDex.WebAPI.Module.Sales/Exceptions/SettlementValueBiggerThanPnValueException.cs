using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
    /// <summary>
    /// Settlement exceptions.
    /// </summary>
    public class SettlementValueBiggerThanPnValueException : Exception
    {
        /// <summary>
        /// Swagger description.
        /// </summary>
        public const string SwaggerDescription = "W przypadku gdy wartość wpłaty/wypłaty jest większa niż maksymalna wartość dla tego dokumentu.";

        /// <summary>
        /// Constructs a new SettlementValueBiggerThanPnValueException.
        /// </summary>
        /// <param name="settlementValue">Settlement Value</param>
        /// <param name="pnValue">PN value</param>
        public SettlementValueBiggerThanPnValueException(decimal settlementValue, decimal pnValue)
            : base($"Podana wartość [{settlementValue}] wpłaty/wypłaty jest większa niż maksymalna wartość [{pnValue}] dla tego dokumentu.")
        {
        }
    }
}
