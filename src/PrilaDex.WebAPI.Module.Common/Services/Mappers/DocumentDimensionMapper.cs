/*
 * Builds the dimension rows printed on a document. For each code requested in the print
 * parameters, in their order, it finds the document's dimension and outputs its display name and
 * value. A null model list or a null code list gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Wymiary dokumentu wskazane w parametrach wydruku, w kolejności parametrów.
    /// </summary>
    public class DocumentDimensionMapper : IDocumentDimensionMapper
    {
        public List<DocumentDimension> Map(IEnumerable<DimensionModel> models, List<string> includedDimensions)
        {
            var result = new List<DocumentDimension>();
            if (models == null || includedDimensions == null)
                return result;
            foreach (var code in includedDimensions)
            {
                // Codes match case-insensitively. A code the document lacks is skipped, and a code
                // requested twice is printed twice. The name falls back to the code when it is
                // empty, and the value comes from the GetDimensionValue extension for that code.
                var model = models.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));
                if (model != null)
                    result.Add(new DocumentDimension { Name = string.IsNullOrEmpty(model.Name) ? model.Code : model.Name, Value = models.GetDimensionValue(code) });
            }
            return result;
        }
    }
}
