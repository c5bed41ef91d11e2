using PrilaDex.WebAPI.Interface.Common.ViewModels;
using System.Collections.Generic;
using VM = PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    /// <summary>
    /// Maps price list models to Web API types. MapListElement is overloaded on the model type.
    /// PriceListListElementModel yields a plain list element, while
    /// PriceListIncrementalListElementModel yields the same element wrapped in
    /// IncrementalSyncListElement. The static type of the argument decides which one runs.
    /// </summary>
    public interface IPriceListMapper
    {
        // FromDB

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="model">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        VM.PriceList Map(Models.PriceListModel model);
        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="model">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        VM.PriceListListElement MapListElement(Models.PriceListListElementModel model);
        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<VM.PriceListListElement> MapListElement(IEnumerable<Models.PriceListListElementModel> models);
        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="model">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        IncrementalSyncListElement<VM.PriceListListElement> MapListElement(Models.PriceListIncrementalListElementModel model);
        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<IncrementalSyncListElement<VM.PriceListListElement>> MapListElement(IEnumerable<Models.PriceListIncrementalListElementModel> models);
    }
}
