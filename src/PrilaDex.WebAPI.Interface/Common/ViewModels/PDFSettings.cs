/*
 * PDF print options made of boolean print switches, string dimension codes for main subject,
 * executive subject and position fields, a status text and three enum choices. The static Default
 * factory builds a new instance on each call, so a caller can change what it gets without
 * affecting other callers.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Parametry wydruku PDF dokumentu
    /// </summary>
    public class PDFSettings
    {
        /// <summary>Parametry domyślne wydruku</summary>
        public static PDFSettings Default()
        {
            // Default turns off all five print switches, sets IncludedDimensions to an empty list
            // rather than null, and picks Empty, Day and All for the enums; the five dimension
            // code strings and DocumentStatusText stay null.
            return new PDFSettings
            {
                PrintNote = false,
                PrintExecutiveSubject = false,
                PrintLeftToPay = false,
                PrintReceiptNumber = false,
                PrintDiscountColumns = false,
                IncludedDimensions = new List<string>(),
                NotSettledDocuments = enumPrintParameterNotSettledDocuments.Empty,
                OperationDateFormat = enumPrintParameterOperationDateFormat.Day,
                DocumentStatus = enumPrintParameterDocumentStatus.All
            };
        }
        public bool PrintNote { get; set; }
        public bool PrintExecutiveSubject { get; set; }
        public bool PrintLeftToPay { get; set; }
        public bool PrintReceiptNumber { get; set; }
        public bool PrintDiscountColumns { get; set; }
        /// <summary>
        /// On an instance made with new instead of Default this list is null, so readers may meet
        /// both null and an empty list.
        /// </summary>
        public List<string> IncludedDimensions { get; set; }
        public string MainSubjectAddressDimensionCode { get; set; }
        public string MainSubjectNameDimensionCode { get; set; }
        public string ExecutiveSubjectAddressDimensionCode { get; set; }
        public string ExecutiveSubjectNameDimensionCode { get; set; }
        public string PositionDescriptionDimensionCode { get; set; }
        public string DocumentStatusText { get; set; }
        public enumPrintParameterNotSettledDocuments NotSettledDocuments { get; set; }
        public enumPrintParameterOperationDateFormat OperationDateFormat { get; set; }
        public enumPrintParameterDocumentStatus DocumentStatus { get; set; }
    }
}
