/*
 * Builds the Intrastat view model of a CTowar from its weight and complementary-unit conversion
 * fields.
 */
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Module.Common.Services.Mappers;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    public class ProductIntrastatMapper : IProductIntrastatMapper
    {
        public ProductIntrastat Map(CTowar tw)
        {
            // An id of 0 is treated like a missing product and gives null.
            if (tw == null || tw.id == 0)
                return null;

            ProductIntrastat productIntrastat = new ProductIntrastat();
            productIntrastat.RatioOfWeight = tw.przelMasa;
            productIntrastat.RatioOfComplementaryUM = tw.przelJednUz;
            productIntrastat.ComplementaryUM = tw.jmUzup;

            // Only the ptPrzelicznikUzup mode turns on the complementary unit; every other przelIt
            // value leaves it off.
            if (tw.przelIt == CHandelForte._xPrzelItTryb.ptPrzelicznikUzup)
            {
                productIntrastat.UseComplementaryUM = true;
            }
            else
            {
                productIntrastat.UseComplementaryUM = false;
            }
            return productIntrastat;
        }
    }
}
