using VM = PrilaDex.WebAPI.Interface.Products.ViewModels;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    /// <summary>
    /// Builds the ProductUnitsOfMeasurement view model from a single CTowar instance.
    /// </summary>
    public interface IProductUnitsOfMeasurementMapper
    {
        // FromDB

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="tw">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        VM.ProductUnitsOfMeasurement Map(HMF.Objects.CTowar tw);
    }
}
