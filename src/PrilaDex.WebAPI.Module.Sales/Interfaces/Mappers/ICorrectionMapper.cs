/*
 * Declares the mappers that turn sales report models into report view models for a whole document,
 * a correction, its positions, its VAT summaries and its settlements. ICorrectionMapper and
 * IDocumentMapper take every input at once. The position, VAT and settlement mappers split that
 * work into pieces whose outputs feed each other: the DocumentPosition lists built by position
 * mapping are exactly what ICorrectionVatMapper takes. Most list-level methods have a companion
 * that maps one item, either a single model or an IGrouping keyed by an int. Position dimensions
 * and PDFSettings are passed to every position-level call.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers
{
    public interface ICorrectionMapper
    {
        /// <summary>
        /// A correction needs the same positions, dimensions, settings and settlements as a plain
        /// document, plus correctionSequence. None of these parameters has a default, so every
        /// caller must supply all seven.
        /// </summary>
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.Correction Map(PrilaDex.WebAPI.Module.Sales.Models.SaleReportModel model, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> positionModels, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleDocumentCorrectionModel> correctionSequence, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.DimensionModel> dimensions, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportSettlementModel> settlements);
    }

    /// <summary>
    /// Maps correction positions in six forms: Before, After, Vat, Quantity, Price and Currency.
    /// Only Vat, Quantity, Price and Currency take priceKind and currencyRate, so only those four
    /// can depend on the price kind or the rate.
    /// </summary>
    public interface ICorrectionPositionMapper
    {
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> MapBefore(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> models, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        /// <summary>
        /// The grouping overload receives every position that shares one int key and yields a
        /// single DocumentPosition for the whole group.
        /// </summary>
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition MapBefore(System.Linq.IGrouping<int, PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> model, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> MapVat(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> models, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        /// <summary>
        /// Unlike the other grouping overloads, this one returns a list for one group, so a single
        /// key can produce several rows or none.
        /// </summary>
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> MapVat(System.Linq.IGrouping<int, PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> model, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> MapQuantity(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> models, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition MapQuantity(System.Linq.IGrouping<int, PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> model, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> MapPrice(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> models, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition MapPrice(System.Linq.IGrouping<int, PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> model, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> MapAfter(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> models, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        /// <summary>
        /// The single-item overload takes one model rather than a grouping, so the after view is
        /// mapped item by item instead of per key.
        /// </summary>
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition MapAfter(PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel model, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> MapCurrency(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> models, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition MapCurrency(System.Linq.IGrouping<int, PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> model, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
    }

    /// <summary>
    /// Builds DocumentSummary rows from DocumentPosition lists that are already mapped, not from
    /// raw models, so position mapping must run first.
    /// </summary>
    public interface ICorrectionVatMapper
    {
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentSummary> MapVat(System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> positions, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate);
        /// <summary>
        /// The two-list overload takes the before and after position lists together, under one
        /// priceKind and one currencyRate shared by both.
        /// </summary>
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentSummary> MapVat(System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> before, System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition> after, PrilaDex.WebAPI.Interface.Enums.enumPriceKind priceKind, decimal currencyRate);
    }

    public interface IDocumentMapper
    {
        /// <summary>
        /// contractorPositionModels and linkedAdvanceDocuments default to null, so callers without
        /// them may omit them, and an implementation receives null for both in that case.
        /// </summary>
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.Document Map(PrilaDex.WebAPI.Module.Sales.Models.SaleReportModel model, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> positionModels, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.DimensionModel> dimensions, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportSettlementModel> settlements, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel> contractorPositionModels = null, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.Reports.SaleReportLinkedAdvanceModel> linkedAdvanceDocuments = null);
    }

    public interface IDocumentPositionMapper
    {
        /// <summary>
        /// Maps one plain-document position. Unlike the correction position mapper, it has no
        /// grouping overload, so each model yields exactly one DocumentPosition.
        /// </summary>
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentPosition Map(PrilaDex.WebAPI.Module.Sales.Models.SaleReportPositionModel model, System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Common.Models.PositionDimensionModel> positionDimensions, PrilaDex.WebAPI.Interface.Common.ViewModels.PDFSettings settings);
    }

    public interface IDocumentSettlementMapper
    {
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentSettlement> Map(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportSettlementModel> models);
        /// <summary>
        /// Because one settlement model maps to one DocumentSettlement, the list overload can be
        /// built by mapping each element.
        /// </summary>
        PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentSettlement Map(PrilaDex.WebAPI.Module.Sales.Models.SaleReportSettlementModel model);
    }

    public interface IDocumentSettlementSummaryMapper
    {
        /// <summary>
        /// Has no single-model overload, so summaries are derived from the whole settlement set
        /// rather than one per model.
        /// </summary>
        System.Collections.Generic.List<PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentSettlementSummary> Map(System.Collections.Generic.IEnumerable<PrilaDex.WebAPI.Module.Sales.Models.SaleReportSettlementModel> models);
    }
}
