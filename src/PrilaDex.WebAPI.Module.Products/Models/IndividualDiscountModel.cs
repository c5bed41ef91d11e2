/*
 * Flat read model of one individual discount row, where Type holds the subject type and Price
 * holds the price factor type, as the mapper casts them.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class IndividualDiscountModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public int Type { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }
        public int Price { get; set; }
    }
}
