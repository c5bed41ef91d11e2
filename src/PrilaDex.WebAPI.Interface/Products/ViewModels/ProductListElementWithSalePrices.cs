/*
 * Product list row extended with sale prices, built empty or by copying an existing
 * ProductListElement.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Element listy towarów z cenami sprzedaży.
    /// </summary>
    public class ProductListElementWithSalePrices : ProductListElement
    {
        /// <summary>
        /// No initializer, so this is null after either constructor until assigned.
        /// </summary>
        public List<ProductListElementSalePrice> SalePrices { get; set; }
        public ProductListElementWithSalePrices() { }

        public ProductListElementWithSalePrices(ProductListElement element)
        {
            // A null element leaves every property at its default, e.g. Id 0 and Type null.
            if (element == null)
                return;
            Id = element.Id; Code = element.Code; Name = element.Name; Active = element.Active; Unit = element.Unit; DefaultUnit = element.DefaultUnit;
            Type = element.Type; VatRate = element.VatRate; Barcode = element.Barcode; CN = element.CN; PKWiU = element.PKWiU; FiscalName = element.FiscalName;
        }
    }
}
