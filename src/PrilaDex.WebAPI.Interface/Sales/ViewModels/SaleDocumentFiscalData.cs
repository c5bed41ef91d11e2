/*
 * Receipt number and fiscal device number recorded for a fiscalized sales document.
 */
namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Dane fiskalizacji dokumentu
    /// </summary>
    public class SaleDocumentFiscalData
    {
        public int ReceiptNumber { get; set; }
        public string FiscalDeviceNo { get; set; }
    }
}
