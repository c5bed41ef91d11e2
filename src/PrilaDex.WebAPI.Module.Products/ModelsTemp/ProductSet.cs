/*
 * Pairs a product id with its set elements; Elements is not initialized here, so it stays null
 * until assigned.
 */
using PrilaDex.WebAPI.Module.Products.Models;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Products.ModelsTemp
{
    public class ProductSet
    {
        public int ProductId { get; set; }
        public List<ProductSetElementModel> Elements { get; set; }
    }
}
