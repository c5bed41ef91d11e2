/*
 * Maps document type rows to DocumentType view models, list to list.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie typów dokumentów.
    /// </summary>
    public interface IDocumentTypeMapper
    {
        List<DocumentType> Map(List<DocumentTypeModel> models);
    }
}
