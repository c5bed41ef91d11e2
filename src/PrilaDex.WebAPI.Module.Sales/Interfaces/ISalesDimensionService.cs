/*
 * Reads and writes dimensions on sale documents and their positions, plus the classification lists
 * for each level. Document-level calls take an integer id or a number plus a buffer flag.
 * Single-position calls take a position id, while GetDocumentPositionsDimensions and
 * UpdateMultiPositionsDimensions work on PositionDimension lists.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
    public interface ISalesDimensionService
    {
        List<DimensionClassification> GetDimensionClassifications();
        List<DimensionClassification> GetPositionDimensionClassifications();

        /// <summary>
        /// The standardizedFormat flag is optional on every read and defaults to false.
        /// </summary>
        List<Dimension> GetDocumentDimensions(int id, bool standardizedFormat = false);
        List<Dimension> GetDocumentDimensions(string number, bool buffer, bool standardizedFormat = false);
        
        List<Dimension> GetDocumentPositionDimensions(int id, bool standardizedFormat = false);

        List<PositionDimension> GetDocumentPositionsDimensions(string number, bool buffer, bool standardizedFormat = false);
        List<PositionDimension> GetDocumentPositionsDimensions(int id, bool standardizedFormat = false);

        void UpdateDimension(int documentId, Dimension documentDimension);
        void UpdateDimension(string documentNumber, bool buffer, Dimension documentDimension);

        /// <summary>
        /// Singular Update methods take one Dimension, plural ones take a list.
        /// </summary>
        void UpdateDimensions(int documentId, List<Dimension> documentDimensions);
        void UpdateDimensions(string documentNumber, bool buffer, List<Dimension> documentDimensions);

        void UpdateMultiPositionsDimensions(List<PositionDimension> positionsDimensions);

        void UpdatePositionDimension(int documentPositionId, Dimension documentPositionDimension);

        void UpdatePositionDimensions(int documentPositionId, List<Dimension> documentPositionDimensions);        
    }
}
