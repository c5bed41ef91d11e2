/*
 * Wraps a basic product record. Exist is fixed at construction to whether that record was
 * non-null, and neither property can be set from outside.
 */
using PrilaDex.WebAPI.Module.Products.Models;

namespace PrilaDex.WebAPI.Module.Products.ModelsTemp
{
    public class ProductInfo
    {
        public ProductBasicInfoModel BasicInfo { get; private set; }
        public bool Exist { get; private set; }
        public ProductInfo(ProductBasicInfoModel basicInfo)
        {
            BasicInfo = basicInfo;
            Exist = BasicInfo != null;
        }
    }
}
