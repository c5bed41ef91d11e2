/*
 * One price factor row: code, price type, value, currency and factor type, nullable links to a
 * price list, product, product kind, contractor, contractor kind and department, plus priority,
 * minimal priority, connection type and a time limit flag.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Czynnik cenotwórczy.
    /// </summary>
    public class PriceFactor
    {
        public string Code { get; set; }
        public enumPriceType PriceType { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }
        public enumPriceFactorType Type { get; set; }
        public int? PriceListId { get; set; }
        public int? ProductId { get; set; }
        public int? ProductKindId { get; set; }
        public int? ContractorId { get; set; }
        public int? ContractorKindId { get; set; }
        public int? DepartmentId { get; set; }
        public int Priority { get; set; }
        public int MinimalPriority { get; set; }
        public enumPriceListConnectionType ConnectionType { get; set; }
        public bool TimeLimited { get; set; }
    }
}
