/*
 * Maps document numbering series rows to DocumentSeries view models, list to list.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie serii numeracji dokumentów.
    /// </summary>
    public interface IDocumentSeriesMapper
    {
        List<DocumentSeries> Map(List<DocumentSeriesModel> models);
    }
}
