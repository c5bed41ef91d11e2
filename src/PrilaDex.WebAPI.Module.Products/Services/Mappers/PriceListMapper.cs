/*
 * Turns price-list data models into API view models in three shapes: full details, list elements,
 * and incremental-sync elements that wrap a list element with change metadata. Every overload
 * returns null for null input. Each collection overload maps item by item through its single-item
 * counterpart, keeping order and turning null items into null entries.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Products.Services.Mappers
{
    public class PriceListMapper : IPriceListMapper
    {
        /// <summary>
        /// Copies every field one to one, renaming Oid to Id and DepartmentOid to DepartmentId.
        /// ConnectionType and Type are numeric casts into the interface enums, so their stored
        /// values must match those enums.
        /// </summary>
        public PriceList Map(PriceListModel model)
        {
            if (model == null)
                return null;

            return new PriceList
            {
                Id = model.Oid,
                Code = model.Code,
                Description = model.Description,
                Active = model.Active,
                DateFrom = model.DateFrom,
                DateTo = model.DateTo,
                DepartmentId = model.DepartmentOid,
                IsPriceListHistoryEnabled = model.IsPriceListHistoryEnabled,
                IsCurrencyPriceList = model.IsCurrencyPriceList,
                PriceListCurrency = model.PriceListCurrency,
                ForAllContractors = model.ForAllContractors,
                Priority = model.Priority,
                MinimalPriority = model.MinimalPriority,
                ConnectionType = (PrilaDex.WebAPI.Interface.Enums.enumPriceListConnectionType)model.ConnectionType,
                Type = (PrilaDex.WebAPI.Interface.Enums.enumPriceFactorType)model.Type,
                SpecificWeekdays = model.SpecificWeekdays,
                AvailableOnMonday = model.AvailableOnMonday,
                AvailableOnTuesday = model.AvailableOnTuesday,
                AvailableOnWednesday = model.AvailableOnWednesday,
                AvailableOnThursday = model.AvailableOnThursday,
                AvailableOnFriday = model.AvailableOnFriday,
                AvailableOnSaturday = model.AvailableOnSaturday,
                AvailableOnSunday = model.AvailableOnSunday
            };
        }

        /// <summary>
        /// Gives a lighter projection for lists that leaves out Description, the priorities,
        /// contractor scope, connection and factor type, and all weekday flags.
        /// </summary>
        public PriceListListElement MapListElement(PriceListListElementModel model)
        {
            if (model == null)
                return null;

            return new PriceListListElement
            {
                Id = model.Oid,
                Code = model.Code,
                Active = model.Active,
                DateFrom = model.DateFrom,
                DateTo = model.DateTo,
                DepartmentId = model.DepartmentOid,
                IsPriceListHistoryEnabled = model.IsPriceListHistoryEnabled,
                IsCurrencyPriceList = model.IsCurrencyPriceList,
                PriceListCurrency = model.PriceListCurrency
            };
        }

        public List<PriceListListElement> MapListElement(IEnumerable<PriceListListElementModel> models)
        {
            if (models == null)
                return null;

            List<PriceListListElement> viewModels = new List<PriceListListElement>();
            foreach (PriceListListElementModel model in models)
            {
                viewModels.Add(MapListElement(model));
            }

            return viewModels;
        }

        public IncrementalSyncListElement<PriceListListElement> MapListElement(PriceListIncrementalListElementModel model)
        {
            if (model == null)
                return null;

            var element = new IncrementalSyncListElement<PriceListListElement>();
            element.Id = model.Oid;
            element.ModifiedAt = model.ModifiedAt;
            // The cast keeps the numeric value, so ModifyKind codes must match
            // enumIncrementalSyncModifyType, including the Deleted value checked below.
            element.ModifyType = (Interface.Enums.enumIncrementalSyncModifyType)model.ModifyKind;

            // For a deleted record only Id, ModifiedAt and ModifyType are filled and Object stays
            // unset. The cast selects the plain list-element overload, because passing the model
            // as its own type would call this method again without end.
            if (element.ModifyType != Interface.Enums.enumIncrementalSyncModifyType.Deleted)
                element.Object = this.MapListElement((PriceListListElementModel)model);

            return element;
        }

        public List<IncrementalSyncListElement<PriceListListElement>> MapListElement(IEnumerable<PriceListIncrementalListElementModel> models)
        {
            if (models == null)
                return null;

            List<IncrementalSyncListElement<PriceListListElement>> viewModels = new List<IncrementalSyncListElement<PriceListListElement>>();
            foreach (var model in models)
            {
                viewModels.Add(MapListElement(model));
            }

            return viewModels;
        }
    }
}
