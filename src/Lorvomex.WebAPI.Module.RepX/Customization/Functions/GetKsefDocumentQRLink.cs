/*
 * Report function that asks a lazily created print service for a document's Ksef link and returns
 * either that link or the error raised while producing it. The second operand selects the error,
 * so a report can bind the link and the error to separate expressions.
 */
using DevExpress.XtraReports.Expressions;
using System;
using Lorvomex.WebAPI.Module.RepX.Services;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    internal class GetKsefDocumentQRLink : ReportCustomFunctionOperatorBase
    {
        /// <summary>
        /// Lazy, so the print service is created only when a call gets past the document id check.
        /// </summary>
        private readonly Lazy<IKsefPrintService> _ksefPrintService;

        public GetKsefDocumentQRLink(Lazy<IKsefPrintService> ksefPrintService)
        {
            _ksefPrintService = ksefPrintService;
        }

        /// <summary>
        /// Category to which a function relates
        /// </summary>
        public override string FunctionCategory => "Lorvomex";
        /// <summary>
        /// Min number of operands
        /// </summary>
        public override int MinOperandCount => 1;
        /// <summary>
        /// Max number of operands
        /// </summary>
        public override int MaxOperandCount => 2;

        /// <summary>
        /// Description about function. Default text contains sygnature of function.
        /// </summary>
        public override string Description => $"{Name}(int documentId, bool returnError = false)\r\nZwraca link do dokumentu w Ksef lub błąd.\r\nParametr 'documentId' określa identyfikator dokumentu.\r\nParametr 'returnError' określa typ zwracanych danych: link lub błąd generowania.\r\n";
        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "GetKsefDocumentQRLink";

        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public override object Evaluate(params object[] operands)
        {
            string operand = operands?.Length > 0 ? operands[0]?.ToString() : null;
            // A missing, non-numeric, zero or negative id returns null and never calls the
            // service.
            if (string.IsNullOrEmpty(operand) || !int.TryParse(operand, out int documentId) || documentId <= 0)
                return null;

            bool returnError = false;
            operand = operands?.Length > 1 ? operands[1]?.ToString() : null;
            if (!string.IsNullOrEmpty(operand))
            {
                // Only text that parses as a boolean true enables error mode; unparsable text
                // leaves it false.
                bool.TryParse(operand, out returnError);
            }

            string errorMessage = String.Empty;
            string link = String.Empty;
            // The exception is captured rather than propagated. In link mode a failure yields an
            // empty string, and in error mode a success yields an empty string.
            try
            {
                link = _ksefPrintService.Value.GetDocumentQRLink(documentId);
            }
            catch (Exception ex)
            {
                errorMessage =  ex.Message;
            }
            if (returnError) return errorMessage;
            return link;
        }
    }
}
