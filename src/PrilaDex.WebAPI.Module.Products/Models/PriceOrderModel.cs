/*
 * Read model for an order with one product: buyer and recipient, each given as both id and code,
 * the product's quantity and price, plus department, issue date, integer sale price type and
 * currency.
 */
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class PriceOrderModel : IReadModel
    {
        public int Oid { get; set; }

        public string Department { get; set; }

        public DateTime IssueDate { get; set; }

        public int SalePriceType { get; set; }

        public string Currency { get; set; }

        public int BuyerOid { get; set; }

        public string BuyerCode { get; set; }

        public int RecipientOid { get; set; }

        public string RecipientCode { get; set; }

        public int ProductOid { get; set; }

        public string ProductCode { get; set; }

        public decimal Quantity { get; set; }

        public decimal Price { get; set; }
    }
}
