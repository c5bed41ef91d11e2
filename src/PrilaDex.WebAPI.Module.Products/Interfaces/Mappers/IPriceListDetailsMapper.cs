using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    /// <summary>
    /// Maps price list detail and subject query models to Web API types. The IGrouping&lt;int,
    /// ...&gt; overload turns one group of detail rows that share the same int key into a single
    /// PriceListSubjectDetails. The IEnumerable overload returns a list.
    /// </summary>
    public interface IPriceListDetailsMapper
    {
        // FromDB

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<Interface.Products.ViewModels.PriceLists.PriceListSubjectDetails> Map(IEnumerable<Models.PriceListDetailsModel> models);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        Interface.Products.ViewModels.PriceLists.PriceListSubjectDetails Map(IGrouping<int, Models.PriceListDetailsModel> models);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="models">Dane z zapytania z bazy.</param>
        /// <returns>Lista obiektów Web API.</returns>
        List<Interface.Products.ViewModels.PriceLists.PriceListSubject> Map(IEnumerable<Models.PriceListSubjectModel> models);

        /// <summary>
        /// Mapuje dane z bazy na obiekty Web API.
        /// </summary>
        /// <param name="model">Dane z zapytania z bazy.</param>
        /// <returns>Obiekt Web API.</returns>
        Interface.Products.ViewModels.PriceLists.PriceListSubject Map(Models.PriceListSubjectModel model);
    }
}
