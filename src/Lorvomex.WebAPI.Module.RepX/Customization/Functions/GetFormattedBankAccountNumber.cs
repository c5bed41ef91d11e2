/*
 * Report function that formats a bank account number as two digits followed by six groups of four,
 * keeping a leading two-character country code when one is detected.
 */
using DevExpress.XtraReports.Expressions;
using System;
using System.Text.RegularExpressions;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    internal class GetFormattedBankAccountNumber : ReportCustomFunctionOperatorBase
    {
        public override string FunctionCategory => "Lorvomex";

        public override int MinOperandCount => 1;

        public override int MaxOperandCount => 1;

        public override string Name => "GetFormattedBankAccountNumber";

        public override string Description => $"{Name}(string value){Environment.NewLine}Zwraca sformatowany numer rachunku bankowego{Environment.NewLine}Parametr 'value' wskazuje na wartość rachunku bankowego do formatowania";

        public override object Evaluate(params object[] operands)
        {
            var accountNumber = String.Empty;
            // Any operand count other than exactly one leaves the text empty, and the method
            // returns null.
            if (operands.Length == 1)
            {
                accountNumber = operands[0]?.ToString();
            }

            if (String.IsNullOrEmpty(accountNumber))
            {
                return null;
            }

            // The pattern has no anchors, so it matches when either of the first two characters is
            // an uppercase Latin letter.
            bool containsCountryCode = Regex.IsMatch(accountNumber.Substring(0, 2), @"[A-Z]");
            var countryCode = containsCountryCode ? accountNumber.Substring(0, 2) : String.Empty;

            // Example: "PL" followed by 12345678901234567890123456 gives "PL12 3456 7890 1234 5678
            // 9012 3456". The 0 placeholders left-pad shorter numbers with zeros.
            return string.Format("{0}{1:00 0000 0000 0000 0000 0000 0000}", 
                countryCode, 
                decimal.Parse(containsCountryCode ? accountNumber.Substring(2) : accountNumber));
        }
    }
}
