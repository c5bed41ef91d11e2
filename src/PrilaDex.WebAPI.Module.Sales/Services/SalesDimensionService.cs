/*
 * Serves reads and updates of dimension values for sale documents, for single document positions
 * and for batches of positions. Each public entry point first resolves its target through the
 * existence checks of the lazily created SaleDocumentDataAdapter. A result above zero means the
 * target was found; otherwise a not-found exception is thrown before any dimension data is read or
 * written. Reads pass adapter results through the injected mappers. Writes run the matching
 * classification validator into the inherited ModelState, throw if it is invalid, then hand the
 * mapped data to the adapter through ValidationService.ValidateSave.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    /// <summary>
    /// Two IClassificationValidator instances are injected under the Unity names "Sales" and
    /// "SalesPositions". Document-level writes use the first and every position-level write uses
    /// the second, so swapping the registrations changes which rules apply where.
    /// </summary>
    public class SalesDimensionService : ValidationService, ISalesDimensionService
    {
        private readonly IUnityContainer unityContainer;                                
        /// <summary>
        /// Lazy, so the adapter is built on the first .Value access inside a method, not when the
        /// service is constructed.
        /// </summary>
        private readonly Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter;
        private readonly IClassificationValidator saleDocumentsClassificationValidator;
        private readonly IClassificationValidator saleDocumentPositionsClassificationValidator;
        private readonly IDimensionClassificationMapper dimensionClassificationMapper;
        private readonly IDimensionMapper dimensionMapper;

        public SalesDimensionService(IUnityContainer unityContainer, Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter, 
            [Dependency("Sales")] IClassificationValidator saleDocumentsClassificationValidator, 
            [Dependency("SalesPositions")]IClassificationValidator saleDocumentPositionsClassificationValidator,
            IDimensionClassificationMapper dimensionClassificationMapper,
            IDimensionMapper dimensionMapper)
        {
            this.unityContainer = unityContainer;            
            this.saleDocumentDataAdapter = saleDocumentDataAdapter;
            this.saleDocumentsClassificationValidator = saleDocumentsClassificationValidator;
            this.saleDocumentPositionsClassificationValidator = saleDocumentPositionsClassificationValidator;
            this.dimensionClassificationMapper = dimensionClassificationMapper;
            this.dimensionMapper = dimensionMapper;            
        }

        /// <summary>
        /// Reads the document-level dimension classifications from the adapter and maps them; no
        /// document lookup is made.
        /// </summary>
        public List<DimensionClassification> GetDimensionClassifications()
        {
            var dimensionClassifications = saleDocumentDataAdapter.Value.GetDimensionClassifications();
            return dimensionClassificationMapper.Map(dimensionClassifications);
        }

        public List<DimensionClassification> GetPositionDimensionClassifications()
        {
            var dimensionClassifications = saleDocumentDataAdapter.Value.GetPositionDimensionClassifications();
            return dimensionClassificationMapper.Map(dimensionClassifications);
        }

        /// <summary>
        /// Looks the document up by id, and a result of zero or below throws. The dimensions are
        /// then read with the caller's id, and standardizedFormat goes unchanged to the adapter.
        /// </summary>
        public List<Dimension> GetDocumentDimensions(int id, bool standardizedFormat = false)
        {
            var documentId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(id);
            if (documentId > 0)
            {
                return getDimensions(id, standardizedFormat);
            }
            else
                throw new SaleDocumentNotFoundException(id);
        }

        /// <summary>
        /// The number and buffer flag go to the existence check together. The id it returns (for
        /// example 42) is used to read the dimensions, not the number; a result of zero or below
        /// throws SaleDocumentNotFoundException carrying the number.
        /// </summary>
        public List<Dimension> GetDocumentDimensions(string number, bool buffer, bool standardizedFormat = false)
        {
            var documentId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, buffer);
            if (documentId > 0)
            {
                return getDimensions(documentId, standardizedFormat);
            }
            else
                throw new SaleDocumentNotFoundException(number);
        }

        private List<Dimension> getDimensions(int documentId, bool standardizedFormat)
        {
            var documentDimensions = saleDocumentDataAdapter.Value.GetDocumentDimensions(documentId, standardizedFormat);
            return dimensionMapper.Map(documentDimensions);
        }

        /// <summary>
        /// Returns the document's position dimensions as PositionDimension items, after the same id
        /// existence check as GetDocumentDimensions.
        /// </summary>
        public List<PositionDimension> GetDocumentPositionsDimensions(int id, bool standardizedFormat = false)
        {
            var documentId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(id);
            if (documentId > 0)
            {
                return getPositionsDimensions(id, standardizedFormat);
            }
            else
                throw new SaleDocumentNotFoundException(id);
        }

        public List<PositionDimension> GetDocumentPositionsDimensions(string number, bool buffer, bool standardizedFormat = false)
        {
            var documentId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, buffer);
            if (documentId > 0)
            {
                return getPositionsDimensions(documentId, standardizedFormat);
            }
            else
                throw new SaleDocumentNotFoundException(number);
        }

        private List<PositionDimension> getPositionsDimensions(int documentId, bool standardizedFormat)
        {
            var documentPositionsDimensions =
                saleDocumentDataAdapter.Value.GetDocumentPositionsDimensions(documentId, standardizedFormat);
            return dimensionMapper.Map(documentPositionsDimensions);
        }

        /// <summary>
        /// Checks a single position rather than a document, so an unknown id raises
        /// SaleDocumentPositionNotFoundException.
        /// </summary>
        public List<Dimension> GetDocumentPositionDimensions(int id, bool standardizedFormat = false)
        {
            var documentPositionId = saleDocumentDataAdapter.Value.IsSaleDocumentPositionExist(id);
            if (documentPositionId > 0)
            {
                return getPositionDimensions(id, standardizedFormat);
            }
            else
                throw new SaleDocumentPositionNotFoundException(id);
        }

        private List<Dimension> getPositionDimensions(int id, bool standardizedFormat)
        {
            var documentPositionDimensions = saleDocumentDataAdapter.Value.GetDocumentPositionDimensions(id, standardizedFormat);
            return dimensionMapper.Map(documentPositionDimensions);
        }

        /// <summary>
        /// The existence check runs before validation, so an unknown id fails as not found even
        /// when the dimension is also invalid.
        /// </summary>
        public void UpdateDimension(int documentId, Dimension documentDimension)
        {
            var saleId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId);
            if (saleId > 0)
            {
                updateDimension(documentId, documentDimension);
            }
            else
                throw new SaleDocumentNotFoundException(documentId);
        }

        public void UpdateDimension(string documentNumber, bool buffer, Dimension documentDimension)
        {
            var saleId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (saleId > 0)
            {
                updateDimension(saleId, documentDimension);
            }
            else
                throw new SaleDocumentNotFoundException(documentNumber);
        }

        /// <summary>
        /// Shared by both UpdateDimension overloads once the document id is known.
        /// </summary>
        private void updateDimension(int documentId, Dimension documentDimension)
        {
            // The validator writes its findings into the inherited ModelState through ref. Any
            // recorded error stops the update before the adapter is called.
            saleDocumentsClassificationValidator.Validate(ref ModelState, documentDimension);
            if (!this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);

            // ValidateSave receives the adapter's UpdateDimension method, the id and the mapped
            // dimension, and its integer result is checked below.
            var result = base.ValidateSave(saleDocumentDataAdapter.Value.UpdateDimension, documentId,
                dimensionMapper.Map(documentDimension));
            // A result of zero or below throws only when ModelState has become invalid. A
            // non-positive result with a still-valid ModelState returns without error.
            if (result <= 0 && !this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);
        }

        public void UpdateDimensions(int documentId, List<Dimension> documentDimensions)
        {
            // A null list is a no-op that returns before the document is even looked up. An empty
            // list still goes on to validation and save.
            if (documentDimensions == null) return;

            var saleId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId);
            if (saleId > 0)
            {
                updateDimensions(documentId, documentDimensions);
            }
            else
                throw new SaleDocumentNotFoundException(documentId);
        }

        public void UpdateDimensions(string documentNumber, bool buffer, List<Dimension> documentDimensions)
        {
            if (documentDimensions == null) return;

            var saleId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (saleId > 0)
            {
                updateDimensions(saleId, documentDimensions);
            }
            else
                throw new SaleDocumentNotFoundException(documentNumber);
        }

        private void updateDimensions(int documentId, List<Dimension> documentDimensions)
        {
            if (documentDimensions != null)
            {
                saleDocumentsClassificationValidator.Validate(ref ModelState, documentDimensions);
            }
            if (!ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);

            // The whole list is validated as one unit and saved in one ValidateSave call, so a
            // single invalid entry blocks every entry.
            var result = base.ValidateSave(saleDocumentDataAdapter.Value.UpdateDimensions, documentId, dimensionMapper.Map(documentDimensions));
            if (result <= 0 && !this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);
        }

        /// <summary>
        /// Keeps lookup, validation and save inline, and uses the positions validator instead of
        /// the documents one.
        /// </summary>
        public void UpdatePositionDimension(int documentPositionId, Dimension documentPositionDimension)
        {
            var positionId = saleDocumentDataAdapter.Value.IsSaleDocumentPositionExist(documentPositionId);
            if (positionId > 0)
            {
                saleDocumentPositionsClassificationValidator.Validate(ref ModelState, documentPositionDimension);
                if (!this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);

                var result = base.ValidateSave(saleDocumentDataAdapter.Value.UpdatePositionDimension, documentPositionId, dimensionMapper.Map(documentPositionDimension));
                if (result <= 0 && !this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);
            }
            else
                throw new SaleDocumentPositionNotFoundException(documentPositionId);
        }

        /// <summary>
        /// Same flow as UpdatePositionDimension, applied to a list; null returns early without a
        /// lookup.
        /// </summary>
        public void UpdatePositionDimensions(int documentPositionId, List<Dimension> documentPositionDimensions)
        {
            if (documentPositionDimensions == null) return;

            var positionId = saleDocumentDataAdapter.Value.IsSaleDocumentPositionExist(documentPositionId);
            if (positionId > 0)
            {
                saleDocumentPositionsClassificationValidator.Validate(ref ModelState, documentPositionDimensions);
                if (!this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);

                var result = base.ValidateSave(saleDocumentDataAdapter.Value.UpdatePositionDimensions, documentPositionId, dimensionMapper.Map(documentPositionDimensions));
                if (result <= 0 && !this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);
            }
            else
                throw new SaleDocumentPositionNotFoundException(documentPositionId);
        }

        /// <summary>
        /// Updates dimensions across several positions, each item naming its own PositionId. The
        /// order is fixed: every position is checked first, then the whole list is validated, then
        /// it is saved in one call. For ids 5 and 9 where 9 is missing, the exception for 9 is
        /// thrown and nothing is validated or saved.
        /// </summary>
        public void UpdateMultiPositionsDimensions(List<PositionDimension> positionsDimensions)
        {
            if (positionsDimensions == null) return;

            // An empty list skips this loop and still goes through validation and save.
            foreach (var item in positionsDimensions)
            {
                var positionId = saleDocumentDataAdapter.Value.IsSaleDocumentPositionExist(item.PositionId);
                if (positionId <= 0)
                    throw new SaleDocumentPositionNotFoundException(item.PositionId);
            }

            saleDocumentPositionsClassificationValidator.Validate(ref ModelState, positionsDimensions);
            if (!this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);

            // No separate id is passed here; this adapter UpdatePositionDimensions overload
            // receives only the mapped list.
            var result = base.ValidateSave(saleDocumentDataAdapter.Value.UpdatePositionDimensions, dimensionMapper.Map(positionsDimensions));
            if (result <= 0 && !this.ModelState.IsValid) throw new ModelStateIsInvalidException(ModelState);
        }     
    }
}
