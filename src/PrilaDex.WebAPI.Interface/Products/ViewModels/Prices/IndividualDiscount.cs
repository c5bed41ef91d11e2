/*
 * One individual discount: id, code, name, active flag, factor type, the subject type it applies
 * to, a decimal Value and a currency code.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Rabat indywidualny.
    /// </summary>
    public class IndividualDiscount
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public enumPriceFactorType Type { get; set; }
        public enumIndividualDiscountSubjectType SubjectType { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }
    }
}
