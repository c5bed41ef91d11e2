using System.Collections.Generic;
using VM = PrilaDex.WebAPI.Interface.Products.ViewModels;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    /// <summary>
    /// Maps one CZestKompTw entry, or every entry of a CZestawyKompTw collection, to
    /// ProductSetElement view models.
    /// </summary>
    public interface IProductSetElementMapper
    {
        // FromDB

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="etw">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        VM.ProductSetElement Map(HMF.Objects.CZestKompTw etw);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="list">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<VM.ProductSetElement> Map(HMF.Objects.CZestawyKompTw list);
    }
}
