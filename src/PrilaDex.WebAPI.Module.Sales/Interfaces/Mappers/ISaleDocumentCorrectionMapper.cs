/*
 * Maps SaleDocumentCorrectionModel values to SaleDocumentCorrection view models, either singly or
 * as a list.
 */
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers
{
    public interface ISaleDocumentCorrectionMapper
    {
        /// <summary>
        /// Only the single overload takes the int no, so the list overload has to supply that value
        /// for each item itself.
        /// </summary>
        PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentCorrection Map(PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentCorrectionModel model, int no);
        System.Collections.Generic.List<PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleDocumentCorrection> Map(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentCorrectionModel> models);
    }
}
