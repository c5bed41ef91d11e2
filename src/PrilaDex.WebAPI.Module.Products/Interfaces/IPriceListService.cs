/*
 * Declares price-list queries: the full list, one price list by id or code, and incremental
 * changes.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists;
using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Products.Interfaces
{
    public interface IPriceListService
    {
        /// <summary>
        /// Results are wrapped for incremental sync against the given time.
        /// </summary>
        List<IncrementalSyncListElement<PriceListListElement>> GetIncrementalPriceListList(DateTime dateTime);
        PriceList GetPriceList(int id);
        PriceList GetPriceList(string code);
        List<PriceListListElement> GetPriceListList();
    }
}
