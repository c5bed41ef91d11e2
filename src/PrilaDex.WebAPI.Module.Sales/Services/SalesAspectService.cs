/*
 * Reads and updates the aspect breakdown of sale documents and their positions. The two lookups
 * first check that the document exists, by id or by number and buffer flag, then share one helper
 * that loads the raw aspect data and maps it to an AspectDocument. The update checks that the
 * position exists and loads its stored aspect state. It validates the incoming edit against that
 * state and the inherited ModelState, lets the processor adjust and fill the splits, then maps the
 * result back to position models and saves them. Every failure is reported by throwing an
 * exception, not through the return value.
 */
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.DataAdapters;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    public class SalesAspectService : ValidationService, ISalesAspectService
    {
        #region Fields

        /// <summary>
        /// Wrapped in Lazy, so the adapter is only built on the first access to Value, not when the
        /// service is constructed.
        /// </summary>
        private readonly System.Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter;
        /// <summary>
        /// Injected from the container registration named "Aspects".
        /// </summary>
        private readonly IClassificationValidator aspectsClassificationValidator;
        private readonly IAspectProcessor aspectProcessor;
        private readonly IAspectMapper aspectMapper;

        #endregion Fields

        #region Constructor

        public SalesAspectService(System.Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter, [Unity.Dependency("Aspects")]IClassificationValidator aspectsClassificationValidator,
                                  IAspectProcessor aspectProcessor,
                                  IAspectMapper aspectMapper)
        {
            this.saleDocumentDataAdapter = saleDocumentDataAdapter;
            this.aspectsClassificationValidator = aspectsClassificationValidator;
            this.aspectProcessor = aspectProcessor;
            this.aspectMapper = aspectMapper;
        }

        #endregion Constructor

        #region Methods

        public AspectDocument GetDocumentAspects(int id)
        {
            // Any result above zero counts as found; zero or a negative value throws.
            int documentAffected = saleDocumentDataAdapter.Value.IsSaleDocumentExist(id);
            if (documentAffected > 0)
            {
                return getDocumentAspects(id);
            }
            else
            {
                throw new SaleDocumentNotFoundException(id);
            }
        }

        public AspectDocument GetDocumentAspects(string number, bool buffer)
        {
            // The positive result is the document id passed on to the shared loader.
            int purchaseDocumentId = saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, buffer);
            if (purchaseDocumentId > 0)
            {
                return getDocumentAspects(purchaseDocumentId);
            }
            else
            {
                throw new SaleDocumentNotFoundException(number);
            }
        }

        /// <summary>
        /// Both public overloads call this after their own existence check; it does no check
        /// itself.
        /// </summary>
        public AspectDocument getDocumentAspects(int orderId)
        {
            var documentAspects = saleDocumentDataAdapter.Value.GetDocumentAspects(orderId);

            return aspectMapper.Map(documentAspects);
        }

        public int UpdateDocumentAspect(AspectPositionEdit aspectPosition)
        {
            // The positive value returned here is the key used below to load the position's stored
            // aspect.
            var salesDocumentPositionDocumentId = saleDocumentDataAdapter.Value.IsSaleDocumentPositionExist(aspectPosition.Id);

            if (salesDocumentPositionDocumentId <= 0)
            {
                throw new SaleDocumentPositionNotFoundException(aspectPosition.Id);
            }

            var updatedDocumentPosition = saleDocumentDataAdapter.Value.GetDocumentPositionAspect(salesDocumentPositionDocumentId);
            var positionFromDB = aspectMapper.Map(updatedDocumentPosition);

            // A null result after mapping is treated as a missing position, even though the
            // existence check passed.
            if (positionFromDB == null)
            {
                throw new AspectPositionNotFoundException(aspectPosition.Id);
            }

            // Sprawdzamy czy NetValue = NetValuePLN dla SplitType Ilość
            if (aspectPosition.SplitValueType == enumSplitValueType.Quantity && !aspectProcessor.ValidateNetValuePLN(aspectPosition, positionFromDB))
            {
                throw new AspectValueNotEqualsException();
            }

            // Przeprowadzamy walidację przypisań składników aspektu
            aspectsClassificationValidator.Validate(ref ModelState, aspectPosition);

            // ModelState comes from ValidationService and is passed by ref so the validator can
            // add errors to it; any error stops the update before anything is saved.
            if (!ModelState.IsValid)
            {
                throw new ModelStateIsInvalidException(ModelState);
            }

            // Przeliczenie wartości netto na wartość netto pln dla wszystkich rozksięgowań aspektu
            positionFromDB = aspectProcessor.AdjustSplits(aspectPosition, positionFromDB);

            // Uzupełnienie informacji o rozliczeniach na nowych dodanych do pozycji aspektach
            positionFromDB = aspectProcessor.FillSplits(aspectPosition, positionFromDB);

            // This mapper overload turns the adjusted and filled position back into the model list
            // the adapter saves.
            List<AspectPositionModel> aspectPositionModel = aspectMapper.Map(positionFromDB);

            // Writing happens only after all checks pass, so a rejected edit is not written by
            // this method.
            saleDocumentDataAdapter.Value.UpdateDocumentPositionAspect(aspectPositionModel);

            // Returns the incoming position id, not a value read back from storage.
            return aspectPosition.Id;
        }

        #endregion Methods
    }
}
