namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Status drukarki fiskalnej
    /// </summary>
    public class FiscalPrinterStatus
    {
    }
}
