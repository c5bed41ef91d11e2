namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Pozycja korekty: stan przed i po korekcie
    /// </summary>
    public class SaleCorrectionPosition
    {
        public int No { get; set; }
        public SaleCorrectionPositionElement BeforeCorrection { get; set; }
        public SaleCorrectionPositionElement AfterCorrection { get; set; }
    }
}
