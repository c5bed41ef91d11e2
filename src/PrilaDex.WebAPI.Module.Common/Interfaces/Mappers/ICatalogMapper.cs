/*
 * Maps catalog rows to Catalog view models, either one catalog picked by oid or a whole list.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie katalogów.
    /// </summary>
    public partial interface ICatalogMapper
    {
        /// <summary>
        /// Receives the full row list together with the oid to select, not a single row.
        /// </summary>
        Catalog Map(int katalog, List<CatalogModel> all);
        List<Catalog> Map(List<CatalogModel> models);
    }
}
