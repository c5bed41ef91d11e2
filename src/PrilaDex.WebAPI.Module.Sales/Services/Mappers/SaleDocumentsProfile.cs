/*
 * Turns sales row models into the API's sale document and correction view models with AutoMapper,
 * and carries older issue request bodies over to the newer request types. All maps are declared
 * once in the constructor. AutoMapper builds them when the profile is added to a configuration, so
 * nothing here runs per mapping call. Explicit members rename Oid fields to Id, turn numeric codes
 * into enums or booleans, and fold flat buyer, recipient and third party columns into address
 * objects. Every member not listed is matched by name, and correction rows are paired into before
 * and after positions by the grouping map.
 */
using AutoMapper;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Core.Helpers;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers

{
    /// <summary>
    /// Holds no state of its own; it exists only for its constructor, which fills the map
    /// configuration inherited from Profile.
    /// </summary>
    public class SaleDocumentsProfile : Profile
    {
        /// <summary>
        /// CreateMap calls may come in any order, because AutoMapper links nested maps only after
        /// the whole configuration is read. ForMember overrides single destination members, and the
        /// rest fall back to same-name matching.
        /// </summary>
        public SaleDocumentsProfile()
        {
            // Buffer and Settled become true only for the value 1, so 0, 2 or -1 all give false.
            // Canceled, Fiscal and PriceKind are cast straight to enums, so a number with no named
            // member passes through as an unnamed enum value instead of failing. Each address
            // member is a freshly built DocumentAddress. A document with no buyer, recipient or
            // third party data therefore still gets a non-null address whose fields are null or
            // default. InvoiceKind is computed by UtilityProvider.DetermineIssueInvoiceKind from
            // StatusKSeF and eInvoice.
            CreateMap<SaleDocumentModel, SaleDocument>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Oid))
                .ForMember(dest => dest.Canceled, opt => opt.MapFrom(src => (enumCancelationType)src.Canceled))
                .ForMember(dest => dest.Buffer, opt => opt.MapFrom(src => src.Buffer == 1))
                .ForMember(dest => dest.Settled, opt => opt.MapFrom(src => src.Settled == 1))
                .ForMember(dest => dest.Fisacal, opt => opt.MapFrom(src => (enumFiscalizationStatus)src.Fiscal))
                .ForMember(dest => dest.PriceKind, opt => opt.MapFrom(src => (enumPriceKind)src.PriceKind))
                .ForMember(dest => dest.IssuerId, opt => opt.MapFrom(src => src.IssuerOid))
                .ForMember(dest => dest.BuyerId, opt => opt.MapFrom(src => src.BuyerOid))
                .ForMember(dest => dest.BuyerAddressId, opt => opt.MapFrom(src => src.BuyerAddressOid))
                .ForMember(dest => dest.RecipientId, opt => opt.MapFrom(src => src.RecipientOid))
                .ForMember(dest => dest.RecipientAddressId, opt => opt.MapFrom(src => src.RecipientAddressOid))
                .ForMember(dest => dest.ThirdPartyContractorId, opt => opt.MapFrom(src => src.ThirdPartyContractorId))
                .ForMember(dest => dest.ThirdPartyContractorAddressId, opt => opt.MapFrom(src => src.ThirdPartyContractorAddressId))
                .ForMember(dest => dest.DepartmentId, opt => opt.MapFrom(src => src.DepartmentOid))
                .ForMember(dest => dest.PaymentRegistryId, opt => opt.MapFrom(src => src.PaymentRegistryOid))
                .ForMember(dest => dest.PaymentFormId, opt => opt.MapFrom(src => src.PaymentFormOid))
                .ForMember(dest => dest.CatalogId, opt => opt.MapFrom(src => src.CatalogOid))
                .ForMember(dest => dest.KindId, opt => opt.MapFrom(src => src.KindOid))
                .ForMember(dest => dest.BuyerAddress, opt =>
                    opt.MapFrom(src => new DocumentAddress()
                    {
                        Name = src.BuyerName,
                        NIP = src.BuyerNIP,
                        City = src.BuyerCity,
                        PostCode = src.BuyerPostCode,
                        Street = src.BuyerStreet,
                        HouseNo = src.BuyerHouseNo,
                        ApartmentNo = src.BuyerApartmentNo,
                        CountryId = src.BuyerCountryId
                    }))
                .ForMember(dest => dest.RecipientAddress, opt =>
                    opt.MapFrom(src => new DocumentAddress()
                    {
                        Name = src.RecipientName,
                        NIP = src.RecipientNIP,
                        City = src.RecipientCity,
                        PostCode = src.RecipientPostCode,
                        Street = src.RecipientStreet,
                        HouseNo = src.RecipientHouseNo,
                        ApartmentNo = src.RecipientApartmentNo,
                        CountryId = src.RecipientCountryId
                    }))
                .ForMember(dest => dest.ThirdPartyContractorAddress, opt =>
                    opt.MapFrom(src => new DocumentAddress()
                    {
                        Name = src.ThirdPartyContractorName,
                        NIP = src.ThirdPartyContractorNIP,
                        City = src.ThirdPartyContractorCity,
                        PostCode = src.ThirdPartyContractorPostCode,
                        Street = src.ThirdPartyContractorStreet,
                        HouseNo = src.ThirdPartyContractorHouseNo,
                        ApartmentNo = src.ThirdPartyContractorApartmentNo,
                        CountryId = src.ThirdPartyContractorCountryId
                    }))
                .ForMember(dest => dest.InvoiceKind, opt => opt.MapFrom(src =>
                    UtilityProvider.DetermineIssueInvoiceKind(src.StatusKSeF, src.eInvoice)));

        // The entered quantity and unit go to the Written members, while unlisted members such as
        // Quantity map by name. VAT is rebuilt as a VatRateBase, taking its id from VatRateOid and
        // its code from VatRate. For example, a row with VatRateOid 5 and VatRate "23" gives
        // VatRate { Id = 5, Code = "23" }. PriceKind is cast to the enum without range checks, as
        // in the header maps.
        CreateMap<SaleDocumentPositionModel, SaleDocumentPosition>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Oid))
                .ForMember(dest => dest.SetHeaderId, opt => opt.MapFrom(src => src.SetHeaderOid))
                .ForMember(dest => dest.ProductId, opt => opt.MapFrom(src => src.ProductOid))
                .ForMember(dest => dest.WrittenQuantity, opt => opt.MapFrom(src => src.EnteredQuantity))
                .ForMember(dest => dest.WrittenUnitOfMeasurement, opt => opt.MapFrom(src => src.EnteredUnitOfMeasurement))
                .ForMember(dest => dest.VatRate, opt => opt.MapFrom(src =>
                    new VatRateBase()
                    {
                        Id = src.VatRateOid,
                        Code = src.VatRate
                    }))
                .ForMember(dest => dest.PriceKind, opt => opt.MapFrom(src => (enumPriceKind)src.PriceKind));

            // Applies the same rules as the sale document map for the 1-only flags, the unchecked
            // enum casts, the always-created addresses and InvoiceKind. BuyerAddressId,
            // RecipientAddressId and ThirdPartyContractorAddressId are not listed here. Whether
            // such members get values depends only on name matching between SaleCorrectionModel
            // and SaleCorrection.
            CreateMap<SaleCorrectionModel, SaleCorrection>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Oid))
                .ForMember(dest => dest.Canceled, opt => opt.MapFrom(src => (enumCancelationType)src.Canceled))
                .ForMember(dest => dest.Buffer, opt => opt.MapFrom(src => src.Buffer == 1))
                .ForMember(dest => dest.Settled, opt => opt.MapFrom(src => src.Settled == 1))
                .ForMember(dest => dest.Fisacal, opt => opt.MapFrom(src => (enumFiscalizationStatus)src.Fiscal))
                .ForMember(dest => dest.PriceKind, opt => opt.MapFrom(src => (enumPriceKind)src.PriceKind))
                .ForMember(dest => dest.IssuerId, opt => opt.MapFrom(src => src.IssuerOid))
                .ForMember(dest => dest.BuyerId, opt => opt.MapFrom(src => src.BuyerOid))
                .ForMember(dest => dest.RecipientId, opt => opt.MapFrom(src => src.RecipientOid))
                .ForMember(dest => dest.ThirdPartyContractorId, opt => opt.MapFrom(src => src.ThirdPartyContractorId))
                .ForMember(dest => dest.DepartmentId, opt => opt.MapFrom(src => src.DepartmentOid))
                .ForMember(dest => dest.PaymentRegistryId, opt => opt.MapFrom(src => src.PaymentRegistryOid))
                .ForMember(dest => dest.PaymentFormId, opt => opt.MapFrom(src => src.PaymentFormOid))
                .ForMember(dest => dest.CatalogId, opt => opt.MapFrom(src => src.CatalogOid))
                .ForMember(dest => dest.KindId, opt => opt.MapFrom(src => src.KindOid))
                .ForMember(dest => dest.BuyerAddress, opt =>
                    opt.MapFrom(src => new DocumentAddress()
                    {
                        Name = src.BuyerName,
                        NIP = src.BuyerNIP,
                        City = src.BuyerCity,
                        PostCode = src.BuyerPostCode,
                        Street = src.BuyerStreet,
                        HouseNo = src.BuyerHouseNo,
                        ApartmentNo = src.BuyerApartmentNo,
                        CountryId = src.BuyerCountryId
                    }))
                .ForMember(dest => dest.RecipientAddress, opt =>
                    opt.MapFrom(src => new DocumentAddress()
                    {
                        Name = src.RecipientName,
                        NIP = src.RecipientNIP,
                        City = src.RecipientCity,
                        PostCode = src.RecipientPostCode,
                        Street = src.RecipientStreet,
                        HouseNo = src.RecipientHouseNo,
                        ApartmentNo = src.RecipientApartmentNo,
                        CountryId = src.RecipientCountryId
                    }))
                .ForMember(dest => dest.ThirdPartyContractorAddress, opt =>
                    opt.MapFrom(src => new DocumentAddress()
                    {
                        Name = src.ThirdPartyContractorName,
                        NIP = src.ThirdPartyContractorNIP,
                        City = src.ThirdPartyContractorCity,
                        PostCode = src.ThirdPartyContractorPostCode,
                        Street = src.ThirdPartyContractorStreet,
                        HouseNo = src.ThirdPartyContractorHouseNo,
                        ApartmentNo = src.ThirdPartyContractorApartmentNo,
                        CountryId = src.ThirdPartyContractorCountryId
                    }))
                .ForMember(dest => dest.InvoiceKind, opt => opt.MapFrom(src =>
                    UtilityProvider.DetermineIssueInvoiceKind(src.StatusKSeF, src.eInvoice)));

            // Most listed members copy a same-named value and behave as name matching would. Only
            // the Oid renames, the Entered-to-Written pair, the VatRateBase construction and the
            // PriceKind and SalePriceType casts change shape. SalePriceType, like PriceKind, keeps
            // any out-of-range code as an unnamed enum value. The PLN and non-PLN price, net and
            // VAT amounts are copied unchanged, with no conversion between them.
            CreateMap<SaleCorrectionPositionModel, SaleCorrectionPositionElement>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Oid))
                .ForMember(dest => dest.SetHeaderId, opt => opt.MapFrom(src => src.SetHeaderOid))
                .ForMember(dest => dest.ProductId, opt => opt.MapFrom(src => src.ProductOid))
                .ForMember(dest => dest.ProductCode, opt => opt.MapFrom(src => src.ProductCode))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(src => src.Description))
                .ForMember(dest => dest.Quantity, opt => opt.MapFrom(src => src.Quantity))
                .ForMember(dest => dest.WrittenQuantity, opt => opt.MapFrom(src => src.EnteredQuantity))

                .ForMember(dest => dest.UnitOfMeasurement, opt => opt.MapFrom(src => src.UnitOfMeasurement))
                .ForMember(dest => dest.WrittenUnitOfMeasurement, opt => opt.MapFrom(src => src.EnteredUnitOfMeasurement))
                .ForMember(dest => dest.VatRate, opt => opt.MapFrom(src =>
                    new VatRateBase()
                    {
                        Id = src.VatRateOid,
                        Code = src.VatRate
                    }))
                .ForMember(dest => dest.PriceKind, opt => opt.MapFrom(src => (enumPriceKind)src.PriceKind))
                .ForMember(dest => dest.SalePriceType, opt => opt.MapFrom(src => (enumSalePriceType)src.SalePriceType))
                .ForMember(dest => dest.PriceValuePLN, opt => opt.MapFrom(src => src.PriceValuePLN))
                .ForMember(dest => dest.PriceValue, opt => opt.MapFrom(src => src.PriceValue))
                .ForMember(dest => dest.NetValuePLN, opt => opt.MapFrom(src => src.NetValuePLN))
                .ForMember(dest => dest.NetValue, opt => opt.MapFrom(src => src.NetValue))
                .ForMember(dest => dest.VatValuePLN, opt => opt.MapFrom(src => src.VatValuePLN))
                .ForMember(dest => dest.GrossValue, opt => opt.MapFrom(src => src.GrossValue));

            // The caller must group correction position rows by an int key before mapping, and
            // that key becomes No. BeforeCorrection takes the first row whose Compensation is
            // true, and AfterCorrection the first whose Compensation is false. For example, key 3
            // with rows A (true) and B (false) gives No 3, Before A and After B. A group lacking
            // one kind leaves that side null, and further rows of the same kind are ignored. If
            // the destination members are of the element type, AutoMapper converts the picked rows
            // with the element map above.
            CreateMap<IGrouping<int, SaleCorrectionPositionModel>, SaleCorrectionPosition>()
                .ForMember(dest => dest.No, opt => opt.MapFrom(src => src.Key))
                .ForMember(dest => dest.BeforeCorrection, opt => opt.MapFrom(src =>
                    src.FirstOrDefault(x => x.Compensation)))
                .ForMember(dest => dest.AfterCorrection, opt => opt.MapFrom(src =>
                    src.FirstOrDefault(x => !x.Compensation)));

            // Treść żądania starszych wersji (SalesIssueController 2025.1-2026.0) w postaci wersji 2026.1
            CreateMap<SaleDocumentIssue, Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue>();
            // Neither issue map has overrides, so every member is copied by matching name. A
            // member renamed or added in the newer request types stays at its default unless a
            // ForMember is added here.
            CreateMap<SaleCorrectionIssue, Interface.Sales.ViewModels.CorrectionIssue.V2026_1.SaleCorrectionIssue>();
        }
    }
}
