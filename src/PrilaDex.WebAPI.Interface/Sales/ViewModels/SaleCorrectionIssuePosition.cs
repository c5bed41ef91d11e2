using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Pozycja korekty (No: korygowana pozycja dokumentu, null: nowa pozycja)
    /// </summary>
    public class SaleCorrectionIssuePosition : SaleCorrectionIssuePositionElement
    {
        public int? No { get; set; }
        public VatRateBase VatRate { get; set; }
        public List<SaleCorrectionIssuePositionElement> Elements { get; set; }
    }
}
