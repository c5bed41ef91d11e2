/*
 * Maps SaleDocumentZMOModel values to SaleDocumentZMO view models, singly or as a list, matching
 * the ZMO lists ISalesService returns.
 */
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers
{
    public interface ISaleDocumentZMOMapper
    {
        SaleDocumentZMO Map(SaleDocumentZMOModel model);

        System.Collections.Generic.List<SaleDocumentZMO> Map(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentZMOModel> models);
    }
}
