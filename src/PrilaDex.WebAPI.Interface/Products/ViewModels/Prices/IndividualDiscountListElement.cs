/*
 * Groups individual discounts under one subject whose type is given by SubjectType; the subject's
 * own id, code, name and active flag sit beside the IndividualDiscounts list.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Rabaty indywidualne kontrahenta lub rodzaju kontrahenta (element listy).
    /// </summary>
    public class IndividualDiscountListElement
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public enumIndividualDiscountSubjectType SubjectType { get; set; }
        public List<IndividualDiscount> IndividualDiscounts { get; set; }
    }
}
