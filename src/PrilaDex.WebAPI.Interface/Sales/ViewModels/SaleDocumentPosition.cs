/*
 * One position of a sales document: product reference, three quantity-and-unit pairs, VAT rate,
 * price settings, and price and amounts in PLN and in document currency.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Pozycja dokumentu sprzedaży
    /// </summary>
    public class SaleDocumentPosition
    {
        public int Id { get; set; }
        public int No { get; set; }
        /// <summary>
        /// SetHeaderId and ProductId are nullable ints, so a position may carry neither.
        /// </summary>
        public int? SetHeaderId { get; set; }
        public int? ProductId { get; set; }
        public string ProductCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Quantity, WrittenQuantity and EnteredQuantity are separate values, each paired with its
        /// own unit field below.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal WrittenQuantity { get; set; }
        public decimal EnteredQuantity { get; set; }
        public string UnitOfMeasurement { get; set; }
        public string WrittenUnitOfMeasurement { get; set; }
        public string EnteredUnitOfMeasurement { get; set; }
        public VatRateBase VatRate { get; set; }
        public enumPriceKind PriceKind { get; set; }
        public enumSalePriceType SalePriceType { get; set; }
        /// <summary>
        /// Price and net have both PLN and document-currency variants, while VAT exists only in PLN
        /// and gross only in document currency.
        /// </summary>
        public decimal PriceValuePLN { get; set; }
        public decimal PriceValue { get; set; }
        public decimal NetValuePLN { get; set; }
        public decimal NetValue { get; set; }
        public decimal VatValuePLN { get; set; }
        public decimal GrossValue { get; set; }
    }
}
