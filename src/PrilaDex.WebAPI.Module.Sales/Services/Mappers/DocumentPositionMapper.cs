/*
 * Turns one sale report position into a printable document line. The description may come from a
 * configured position dimension. Quantity is rounded to four places and money values to two, away
 * from zero. A discount percentage is derived from the PLN unit price measured against the base
 * value.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    public class DocumentPositionMapper : IDocumentPositionMapper
    {
        /// <summary>
        /// Returns null for a null model. Settings must not be null, while positionDimensions may
        /// be null, in which case the model description is used.
        /// </summary>
        public DocumentPosition Map(SaleReportPositionModel model, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings)
        {
            if (model == null)
            {
                return null;
            }

            DocumentPosition viewModel = new DocumentPosition();
            viewModel.Id = model.Oid;
            viewModel.No = model.No;
            viewModel.ProductId = model.ProductOid;

            if (!string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode) && positionDimensions != null)
            {
                viewModel.Description = positionDimensions?.GetDimensionValue(settings.PositionDescriptionDimensionCode);
            }

            if (string.IsNullOrEmpty(viewModel.Description))
            {
                viewModel.Description = model.Description;
            }

            viewModel.Quantity = Math.Round(model.Quantity, 4, MidpointRounding.AwayFromZero);
            viewModel.UnitOfMeasurement = model.UnitOfMeasurement;
            viewModel.PriceValuePLN = Math.Round(model.PriceValuePLN, 2, MidpointRounding.AwayFromZero);
            viewModel.PriceValue = Math.Round(model.PriceValue, 2, MidpointRounding.AwayFromZero);
            viewModel.NetValuePLN = Math.Round(model.NetValuePLN, 2, MidpointRounding.AwayFromZero);
            viewModel.NetValue = Math.Round(model.NetValue, 2, MidpointRounding.AwayFromZero);
            viewModel.VatValuePLN = Math.Round(model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            // As on the document header, VAT is gross minus net and PLN gross is PLN net plus PLN
            // VAT, each rounded once after the arithmetic.
            viewModel.VatValue = Math.Round(model.GrossValue - model.NetValue, 2, MidpointRounding.AwayFromZero);
            viewModel.GrossValuePLN = Math.Round(model.NetValuePLN + model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            viewModel.GrossValue = Math.Round(model.GrossValue, 2, MidpointRounding.AwayFromZero);
            viewModel.VatRate = model.VatRate;
            viewModel.VatRateValue = model.VatRateValue;
            viewModel.BaseValue = Math.Round(model.BaseValue, 2, MidpointRounding.AwayFromZero);

            // The discount is the percentage by which the PLN price falls below the base. Base 200
            // and price 150 give (1 - 0.75) x 100 = 25.00, and price 250 gives -25.00. A base of
            // zero or below yields 0, which also avoids division by zero.
            if (model.BaseValue > 0)
            {
                viewModel.DiscountPercentValue = Math.Round(((-model.PriceValuePLN / model.BaseValue) + 1) * 100, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                viewModel.DiscountPercentValue = 0;
            }

            return viewModel;
        }
    }
}
