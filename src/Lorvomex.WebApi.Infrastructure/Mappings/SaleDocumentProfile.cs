using System;
using AutoMapper;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;

namespace Lorvomex.WebApi.Infrastructure.Mappings
{
    internal class SaleDocumentProfile : Profile
    {
        public SaleDocumentProfile()
        {
            // Canceled is cast to enumCancelationType without a range check, so unknown numbers
            // pass through. Buffer and Settled go through Convert.ToBoolean, and a null IssuerOid
            // becomes 0. Ignored members are not filled from the row and keep their defaults.
            CreateMap<SaleDocumentModel, SaleDocumentListElement>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Oid))
                .ForMember(dest => dest.Canceled, opt => opt.MapFrom(src => (enumCancelationType)src.Canceled))
                .ForMember(dest => dest.Buffer, opt => opt.MapFrom(src => Convert.ToBoolean(src.Buffer)))
                .ForMember(dest => dest.Settled, opt => opt.MapFrom(src => Convert.ToBoolean(src.Settled)))
                .ForMember(dest => dest.IssuerId, opt => opt.MapFrom(src => src.IssuerOid ?? 0))
                .ForMember(dest => dest.BuyerId, opt => opt.MapFrom(src => src.BuyerOid))
                .ForMember(dest => dest.RecipientId, opt => opt.MapFrom(src => src.RecipientOid))
                .ForMember(dest => dest.ThirdPartyContractorId, opt => opt.MapFrom(src => src.ThirdPartyPersonId))
                .ForMember(dest => dest.DepartmentId, opt => opt.MapFrom(src => src.DepartmentOid))
                .ForMember(dest => dest.NetValuePLN, opt => opt.MapFrom(src => Convert.ToDecimal(src.NetValuePLN)))
                .ForMember(dest => dest.VatValuePLN, opt => opt.MapFrom(src => Convert.ToDecimal(src.VatValuePLN)))
                .ForMember(dest => dest.NetValue, opt => opt.MapFrom(src => Convert.ToDecimal(src.NetValue)))
                .ForMember(dest => dest.GrossValue, opt => opt.MapFrom(src => Convert.ToDecimal(src.GrossValue)))
                .ForMember(dest => dest.IncomeValue, opt => opt.MapFrom(src => Convert.ToDecimal(src.IncomeValue)))
                .ForMember(dest => dest.IsSmeProcedure, opt => opt.Ignore())
                .ForMember(dest => dest.TypeExternal, opt => opt.Ignore())
                .ForMember(dest => dest.IdExternal, opt => opt.Ignore())
                .ForMember(dest => dest.Id2External, opt => opt.Ignore())
                .ForMember(dest => dest.InvoiceKind, opt => opt.Ignore());
        }
    }
}
