using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    /// <summary>
    /// Mapper kojarzący <see cref="SaleDocumentPositionModel"/> na <see cref="SaleDocumentPosition"/>
    /// oraz <see cref="IEnumerable{T}"/> <see cref="SaleDocumentPositionModel"/> na <see cref="List{T}"/> <see cref="SaleDocumentPosition"/>.
    /// </summary>
    public class SaleDocumentPositionMapper : ISaleDocumentPositionMapper
    {
        /// <summary>
        /// Mapuje obiekt <see cref="SaleDocumentPositionModel"/> na obiekt <see cref="SaleDocumentPosition"/>.
        /// </summary>
        /// <param name="model">Obiekt danych typu <see cref="SaleDocumentPositionModel"/></param>
        /// <returns>Zwraca nowy obiekt typu <see cref="SaleDocumentPosition"/>.</returns>
        public SaleDocumentPosition Map(SaleDocumentPositionModel model)
        {
            // A null model yields null, and the list overload keeps it as a null entry instead of
            // skipping it.
            if (model == null)
                return null;
            // The Written* and Entered* properties both receive the model's entered quantity and
            // unit, so each pair always matches. The enum casts do not check range, so an unknown
            // number passes through as is.
            return new SaleDocumentPosition
            {
                Id = model.Oid,
                No = model.No,
                SetHeaderId = model.SetHeaderOid,
                ProductId = model.ProductOid,
                ProductCode = model.ProductCode,
                Description = model.Description,
                Quantity = model.Quantity,
                WrittenQuantity = model.EnteredQuantity,
                EnteredQuantity = model.EnteredQuantity,
                UnitOfMeasurement = model.UnitOfMeasurement,
                WrittenUnitOfMeasurement = model.EnteredUnitOfMeasurement,
                EnteredUnitOfMeasurement = model.EnteredUnitOfMeasurement,
                VatRate = new VatRateBase()
                {
                    Id = model.VatRateOid,
                    Code = model.VatRate
                },
                PriceKind = (Interface.Enums.enumPriceKind)model.PriceKind,
                SalePriceType = (Interface.Enums.enumSalePriceType)model.SalePriceType,
                PriceValuePLN = model.PriceValuePLN,
                PriceValue = model.PriceValue,
                NetValuePLN = model.NetValuePLN,
                NetValue = model.NetValue,
                VatValuePLN = model.VatValuePLN,
                GrossValue = model.GrossValue

            };
        }

        /// <summary>
        /// Mapuje obiekt <see cref="IEnumerable{T}"/> <see cref="SaleDocumentPositionModel"/>
        /// na obiekt <see cref="List{T}"/> <see cref="SaleDocumentPosition"/>.
        /// </summary>
        /// <param name="models">Obiekt danych typu <see cref="IEnumerable{T}"/>
        /// gdzie <see cref="SaleDocumentPositionModel"/> jest pozycją dokumentu.</param>
        /// <returns>Zwraca nowy obiekt typu <see cref="List{T}"/> <see cref="SaleDocumentPosition"/>.</returns>
        public List<SaleDocumentPosition> Map(IEnumerable<SaleDocumentPositionModel> models)
        {
            if (models == null)
                return null;
            var result = new List<SaleDocumentPosition>();
            // Output keeps the input order and count, one position per model, without sorting by
            // No. Empty input gives an empty list, and null input gives null.
            foreach (var model in models)
                result.Add(Map(model));
            return result;
        }
    }
}
