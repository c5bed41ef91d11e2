/*
 * Builds the dimension entries printed on a document report from the document's dimension values.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Wymiary dokumentu drukowane na wydruku.
    /// </summary>
    public interface IDocumentDimensionMapper
    {
        /// <summary>
        /// includedDimensions lists the dimension codes to print; models may be any sequence, not
        /// only a list.
        /// </summary>
        List<DocumentDimension> Map(IEnumerable<DimensionModel> models, List<string> includedDimensions);
    }
}
