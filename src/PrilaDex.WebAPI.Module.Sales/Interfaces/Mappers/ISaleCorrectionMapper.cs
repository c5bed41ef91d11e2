/*
 * Maps correction models into interface view models at three levels: the whole correction, one
 * SaleCorrectionPosition per group of position models sharing an int key, and a
 * SaleCorrectionPositionElement per single model.
 */
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers
{
    public interface ISaleCorrectionMapper
    {
        PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleCorrection Map(PrilaDex.WebAPI.Module.Sales.Models.SaleCorrectionModel model);
    }

    public interface ISaleCorrectionPositionMapper
    {
        System.Collections.Generic.List<PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleCorrectionPosition> Map(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleCorrectionPositionModel> models);
        /// <summary>
        /// A group holds every model with one key, and the element overload below can map each of
        /// its members.
        /// </summary>
        PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleCorrectionPosition Map(System.Linq.IGrouping<int, PrilaDex.WebAPI.Module.Sales.Models.SaleCorrectionPositionModel> model);
        PrilaDex.WebAPI.Interface.Sales.ViewModels.SaleCorrectionPositionElement Map(PrilaDex.WebAPI.Module.Sales.Models.SaleCorrectionPositionModel model);
    }
}
