/*
 * Maps sale document models to interface view models: a full document, plain list elements,
 * incremental-sync list elements, and a page of list elements. Each list overload sits beside a
 * single-item overload for the same model type, so lists can be mapped element by element.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers
{
    public interface ISaleDocumentMapper
    {
        PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocument Map(PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentModel model);
        PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentListElement MapListElement(PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentListElementModel model);
        System.Collections.Generic.List<PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentListElement> MapListElement(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentListElementModel> models);
        PrilaDex.WebAPI.Interface.Common.ViewModels.IncrementalSyncListElement<PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentListElement> MapListElement(PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentIncrementalListElementModel model);
        System.Collections.Generic.List<PrilaDex.WebAPI.Interface.Common.ViewModels.IncrementalSyncListElement<PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentListElement>> MapListElement(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentIncrementalListElementModel> models);
        /// <summary>
        /// The data and totalElementCount arrive separately, so the total can exceed the number of
        /// items in data. page, limitPerPage and orderByType are passed in only to describe the
        /// resulting page.
        /// </summary>
        PrilaDex.WebAPI.Interface.ViewModels.Page<PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentListElement> MapPagedDocument(int page, int limitPerPage, PrilaDex.WebAPI.Interface.Enums.enumOrderByType orderByType, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentListElementModel> data, int totalElementCount);
    }
}
