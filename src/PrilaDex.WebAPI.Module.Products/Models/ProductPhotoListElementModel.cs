/*
 * Read model of a product photo's metadata: identifier, name, description and creation time,
 * without its content.
 */
using System;
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductPhotoListElementModel : IReadModel
    {
        public int Oid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
