/*
 * Maps SaleDocumentWZModel values to SaleDocumentWZ view models, singly or as a list, matching the
 * WZ lists ISalesService returns.
 */
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers
{
    public interface ISaleDocumentWZMapper
    {
        SaleDocumentWZ Map(SaleDocumentWZModel model);

        System.Collections.Generic.List<SaleDocumentWZ> Map(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentWZModel> models);
    }
}
