/*
 * Copies a CTowar's units of measure and conversion ratios into a ProductUnitsOfMeasurement view
 * model, pairing jmDod1 with przelJmDod1, jmDod2 with przelJmDod2, and jmDom with przelJmDom.
 */
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    public class ProductUnitsOfMeasurementMapper : IProductUnitsOfMeasurementMapper
    {
        /// <summary>
        /// Mapuje obiekt CTowar na obiekt ProductUnitsOfMeasurement.
        /// </summary>
        public ProductUnitsOfMeasurement Map(HMF.Objects.CTowar tw)
        {
            // A product with id 0 is treated the same as a missing product and yields null.
            if (tw == null || tw.id == 0)
                return null;

            return new ProductUnitsOfMeasurement
            {
                RecordUM = tw.jm,
                AdditionalUM1 = tw.jmDod1,
                AdditionalUM2 = tw.jmDod2,
                DefaultUM = tw.jmDom,
                DisplayUM = tw.jmPrezentowana,
                DefaultUMKind = tw.jmDomyslna,
                RatioOfAdditionalUM1 = tw.przelJmDod1,
                RatioOfAdditionalUM2 = tw.przelJmDod2,
                RatioOfDefaultUM = tw.przelJmDom,
            };
        }
    }
}
