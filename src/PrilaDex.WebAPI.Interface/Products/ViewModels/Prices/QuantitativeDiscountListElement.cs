/*
 * Product identity (Id, Code, Name, Active) with its QuantitativeDiscount bands; Discounts has no
 * initializer, so it is null until assigned.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Rabaty ilościowe towaru (element listy).
    /// </summary>
    public class QuantitativeDiscountListElement
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public List<QuantitativeDiscount> Discounts { get; set; }
    }
}
