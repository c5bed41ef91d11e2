/*
 * Copies each document type model into a DocumentType view model, with Oid becoming Id and Code,
 * Name and Character kept as they are.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    public class DocumentTypeMapper : IDocumentTypeMapper
    {
        public List<DocumentType> Map(List<DocumentTypeModel> models)
        {
            // Null input yields null rather than an empty list.
            return models?.Select(x => new DocumentType { Id = x.Oid, Code = x.Code, Name = x.Name, Character = x.Character }).ToList();
        }
    }
}
