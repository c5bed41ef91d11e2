/*
 * Serves read access to price lists: one price list by numeric id or by code, the full list, and
 * an incremental list of changes since a given time. Single lookups first ask the data adapter
 * whether the price list exists, then load the header and its four detail sets and map them to
 * view models. All data access goes through one lazily created adapter, which is built only when a
 * method first reads its Value. The incremental list is refused with an exception unless the
 * settings provider reports incremental price-list sync as running.
 */
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Products.DataAdapters;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Base.Interfaces;

namespace PrilaDex.WebAPI.Module.Products.Services
{
    public class PriceListService
      : ValidationService, IPriceListService
    {
        /// <summary>
        /// Lazy, so the adapter is built on the first read of Value, and every later call in this
        /// service reuses that same instance.
        /// </summary>
        private readonly Lazy<PriceListDataAdapter> priceListDataAdapter;
        private readonly IPriceListMapper priceListMapper;
        private readonly IPriceListDetailsMapper priceListDetailsMapper;
        private readonly IIncrementalSyncSettingsProvider incrementalSyncSettingsProvider;

        public PriceListService(Lazy<PriceListDataAdapter> priceListDataAdapter, IPriceListMapper priceListMapper, IPriceListDetailsMapper priceListDetailsMapper, IIncrementalSyncSettingsProvider incrementalSyncSettingsProvider)
        {
            this.priceListDataAdapter = priceListDataAdapter;
            this.priceListMapper = priceListMapper;
            this.priceListDetailsMapper = priceListDetailsMapper;
            this.incrementalSyncSettingsProvider = incrementalSyncSettingsProvider;
        }

        public PriceList GetPriceList(int id)
        {
            // Any positive result counts as existing. Zero or a negative value raises the
            // not-found exception carrying the id.
            if (priceListDataAdapter.Value.IsPriceListExist(id) > 0)
                return getPriceList(id);
            else
                throw new PriceListNotFoundException(id);
        }

        public PriceList GetPriceList(string code)
        {
            // For a code, the existence check's result is reused as the id. A positive return is
            // therefore both the found flag and the key passed to getPriceList.
            int id = priceListDataAdapter.Value.IsPriceListExist(code);

            if (id > 0)
                return getPriceList(id);
            else
                throw new PriceListNotFoundException(code);
        }

        private PriceList getPriceList(int id)
        {
            var priceListModel = priceListDataAdapter.Value.GetObject(id);
            var priceList = priceListMapper.Map(priceListModel);

            // If the mapper yields null, the four detail queries are skipped and null is returned
            // as is.
            if (priceList != null)
            {
                var contractorKindDetails = priceListDataAdapter.Value.GetPriceListContractorKindDetails(id);
                var contractorDetails = priceListDataAdapter.Value.GetPriceListContractorDetails(id);
                var productKindDetails = priceListDataAdapter.Value.GetPriceListProductKindDetails(id);
                var productDetails = priceListDataAdapter.Value.GetPriceListProductDetails(id);

                // All four detail sets are fetched with the same price list id and go through the
                // same details mapper.
                priceList.Products = priceListDetailsMapper.Map(productDetails);
                priceList.ProductKinds = priceListDetailsMapper.Map(productKindDetails);
                priceList.Contractors = priceListDetailsMapper.Map(contractorDetails);
                priceList.ContractorKinds = priceListDetailsMapper.Map(contractorKindDetails);
            }

            return priceList;
        }

        public List<PriceListListElement> GetPriceListList()
        {
            List<PriceListListElementModel> listElementModels = priceListDataAdapter.Value.GetListElems();
            return priceListMapper.MapListElement(listElementModels);
        }

        public List<IncrementalSyncListElement<PriceListListElement>> GetIncrementalPriceListList(System.DateTime dateTime)
        {
            // This check runs before any adapter call, so the data adapter is never touched while
            // incremental sync is off.
            if (!incrementalSyncSettingsProvider.PriceListIncrementalSyncStatus)
            {
                throw new IncrementalSyncNotRunningException();
            }
            List<PriceListIncrementalListElementModel> listElementModels = priceListDataAdapter.Value.GetIncrementalSyncListElems(dateTime);
            return priceListMapper.MapListElement(listElementModels);
        }
    }
}
