/*
 * Builds Kind view models either from one CRodzaje object or from a list of KindModel rows,
 * copying id, code and name.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Mapowanie rodzajów.
    /// </summary>
    public partial class KindMapper : IKindMapper
    {
        public Kind Map(CRodzaje rodzaj)
        {
            // A null object maps to null.
            if (rodzaj == null)
                return null;
            return new Kind { Id = rodzaj.id, Code = rodzaj.kod, Name = rodzaj.nazwa };
        }

        public List<Kind> Map(List<KindModel> models)
        {
            // A null list gives null; otherwise there is one Kind per model, in the same order.
            return models?.Select(x => new Kind { Id = x.Oid, Code = x.Code, Name = x.Name }).ToList();
        }
    }
}
