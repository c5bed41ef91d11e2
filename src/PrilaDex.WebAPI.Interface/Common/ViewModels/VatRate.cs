/*
 * VAT rate data with a nullable Id, a Code and a decimal Value.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Stawka VAT.
    /// </summary>
    public class VatRate
    {
        public int? Id { get; set; }
        public string Code { get; set; }
        public decimal Value { get; set; }
    }
}
