using DevExpress.XtraReports.Expressions;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    /// <summary>
    /// Interprets the value stored in the NIP field. A "P:" prefix marks PESEL, "R:" marks REGON,
    /// and anything else is taken as NIP.
    /// </summary>
    internal class GetContractorIdentificationNumber : ReportCustomFunctionOperatorBase
    {
        /// <summary>
        /// Category to which a function relates
        /// </summary>
        public override string FunctionCategory => "Lorvomex";
        /// <summary>
        /// Min number of operands
        /// </summary>
        public override int MinOperandCount => 0;
        /// <summary>
        /// Max number of operands
        /// </summary>
        public override int MaxOperandCount => 2;

        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public override object Evaluate(params object[] operands)
        {
            string value = operands?.Length > 0 ? operands[0]?.ToString() : null;
            // A null value returns null even when the label is requested.
            if (value == null) return null;

            string result = null;
            bool label = false;
            if (operands?.Length > 1)
            {
                // An unparsable second operand leaves label false.
                bool.TryParse(operands[1]?.ToString(), out label);
            }

            // The prefix check is case-sensitive. For example "P:12345" gives "12345", or "PESEL"
            // when the label is requested.
            if (value.StartsWith("P:"))
            {
                if (label) result = "PESEL";
                else result = value.Substring(2);
            }
            else if (value.StartsWith("R:"))
            {
                if (label) result = "REGON";
                else result = value.Substring(2);
            }
            else
            {
                // Without a prefix, the value is returned unchanged.
                if (label) result = "NIP";
                else result = value;
            }

            return result;
        }

        /// <summary>
        /// Description about function. Default text contains sygnature of function.
        /// </summary>
        public override string Description => $"{Name}(string value, bool returnLabel = false)\r\nZwraca numer identyfikujący kontrahenta (NIP, PESEL lub REGON) lub właściwą etykietę\r\nParametr 'value' wskazuje na wartość z pola NIP.\r\nParametr 'returnLabel' wskazuje na to czy zwrócić wartość czy etykietę.\r\n";
        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "GetContractorIdentificationNumber";
    }
}
