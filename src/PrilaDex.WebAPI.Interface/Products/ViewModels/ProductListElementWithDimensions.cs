/*
 * Product list row extended with a dimensions list, built empty or by copying an existing
 * ProductListElement.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Element listy towarów z wymiarami.
    /// </summary>
    public class ProductListElementWithDimensions : ProductListElement
    {
        /// <summary>
        /// The initializer runs for both constructors, so this is an empty list even when the
        /// source element is null.
        /// </summary>
        public List<Dimension> Dimensions { get; set; } = new List<Dimension>();
        public ProductListElementWithDimensions() { }

        public ProductListElementWithDimensions(ProductListElement element)
        {
            if (element == null)
                return;
            // A property added to ProductListElement must be copied here too, or it stays at its
            // default.
            Id = element.Id; Code = element.Code; Name = element.Name; Active = element.Active; Unit = element.Unit; DefaultUnit = element.DefaultUnit;
            Type = element.Type; VatRate = element.VatRate; Barcode = element.Barcode; CN = element.CN; PKWiU = element.PKWiU; FiscalName = element.FiscalName;
        }
    }
}
