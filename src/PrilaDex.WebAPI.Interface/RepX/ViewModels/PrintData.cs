using System.Collections.Generic;

namespace Lorvomex.WebAPI.Interface.RepX.ViewModels
{
    /// <summary>
    /// Dane przekazywane do wydruku RepX
    /// </summary>
    public class PrintData
    {
        /// <summary>
        /// Napis na wydruku (oryginał, kopia, ...)
        /// </summary>
        public enumRepXReportText ReportText { get; set; }
        /// <summary>
        /// Wystawiający
        /// </summary>
        public string IssuedBy { get; set; }
        /// <summary>
        /// Odbierający
        /// </summary>
        public string ReceivedBy { get; set; }
        /// <summary>
        /// Uwagi
        /// </summary>
        public string Disclaimer { get; set; }
        /// <summary>
        /// Stopka
        /// </summary>
        public string Footer { get; set; }
        /// <summary>
        /// Wartości parametrów raportu (po nazwie parametru)
        /// </summary>
        public IDictionary<string, object> ReportParameters { get; set; }
    }
}
