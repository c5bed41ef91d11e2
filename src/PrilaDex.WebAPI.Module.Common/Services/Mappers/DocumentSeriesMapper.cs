/*
 * Turns a list of document series models into DocumentSeries view models one for one, copying Oid
 * into Id and DocumentTypeOid into DocumentTypeId.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    public class DocumentSeriesMapper : IDocumentSeriesMapper
    {
        public List<DocumentSeries> Map(List<DocumentSeriesModel> models)
        {
            // A null list gives null, not an empty list; the order of the input is kept.
            return models?.Select(x => new DocumentSeries { Id = x.Oid, Code = x.Code, Name = x.Name, DocumentTypeId = x.DocumentTypeOid }).ToList();
        }
    }
}
