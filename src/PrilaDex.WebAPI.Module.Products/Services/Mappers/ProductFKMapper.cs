/*
 * Extracts the two FK fields of a CTowar into a ProductFK view model.
 */
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Module.Common.Services.Mappers;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    public class ProductFKMapper : IProductFKMapper
    {
        public ProductFK Map(CTowar tw)
        {
            // An id of 0 counts as no product, so it gives null just as a null CTowar does.
            if (tw == null || tw.id == 0)
                return null;

            return new ProductFK
            {
                IdFK = tw.idFK,
                ParameterFK = tw.parametrFK
            };
        }
    }
}
