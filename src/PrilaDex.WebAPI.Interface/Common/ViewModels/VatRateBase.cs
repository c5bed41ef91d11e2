namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Stawka VAT (identyfikator lub kod)
    /// </summary>
    public class VatRateBase
    {
        public int? Id { get; set; }
        public string Code { get; set; }
    }
}
