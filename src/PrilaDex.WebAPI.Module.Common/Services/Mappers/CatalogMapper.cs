/*
 * Maps catalog rows to catalog view models with id, name and parent id, either as a whole list or
 * as one catalog picked by Oid from a list. Null input gives null in both cases.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Mapowanie katalogów.
    /// </summary>
    public partial class CatalogMapper : ICatalogMapper
    {
        /// <summary>Katalog o podanym Oid spośród wszystkich katalogów (null gdy nie istnieje).</summary>
        public Catalog Map(int katalog, List<CatalogModel> all)
        {
            // If several rows share the Oid the first one is used, and a missing Oid returns null.
            var model = all?.FirstOrDefault(x => x.Oid == katalog);
            return model == null ? null : map(model);
        }

        public List<Catalog> Map(List<CatalogModel> models)
        {
            return models?.Select(map).ToList();
        }

        private static Catalog map(CatalogModel model) => new Catalog { Id = model.Oid, Name = model.Name, ParentId = model.ParentOid };
    }
}
