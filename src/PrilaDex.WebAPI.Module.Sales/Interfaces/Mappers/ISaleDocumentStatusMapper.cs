/*
 * Maps one SaleDocumentStatusModel to its SaleDocumentStatus view model.
 */
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Linq.Expressions;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers
{
    public interface ISaleDocumentStatusMapper
    {
        SaleDocumentStatus Map(SaleDocumentStatusModel model);
    }
}
