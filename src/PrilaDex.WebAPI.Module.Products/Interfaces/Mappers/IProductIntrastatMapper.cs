using VM = PrilaDex.WebAPI.Interface.Products.ViewModels;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    /// <summary>
    /// Builds the ProductIntrastat view model from a single CTowar instance.
    /// </summary>
    public interface IProductIntrastatMapper
    {
        // FromDB

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="tw">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        VM.ProductIntrastat Map(HMF.Objects.CTowar tw);
    }
}
