/*
 * Product list element that also keeps a DataRow; SetDataRow stores it and returns the same
 * instance so calls can chain, and DataRow is null until then.
 */
using System.Data;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class ProductListElementWithDimensionsModel : ProductListElementModel
    {
        private DataRow row;

        public DataRow DataRow => row;

        public ProductListElementWithDimensionsModel SetDataRow(DataRow row)
        {
            this.row = row;
            return this;
        }
    }
}
