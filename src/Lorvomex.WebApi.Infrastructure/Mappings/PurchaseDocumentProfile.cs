/*
 * Configures AutoMapper to turn a DocumentModel into a PurchaseDocumentListElement, and ReverseMap
 * adds the opposite map from PurchaseDocumentListElement to DocumentModel. On the forward map,
 * Buffer and Settled become booleans through Convert.ToBoolean and the four value columns become
 * decimal through Convert.ToDecimal. Missing issuer and department references become 0.
 */
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using AutoMapper;
using PrilaDex.WebAPI.Interface.Purchases.ViewModels;
using Lorvomex.WebApi.Infrastructure.Models;
using System;
using PrilaDex.WebAPI.Interface.Enums;

namespace Lorvomex.WebApi.Infrastructure.Mappings
{
    class PurchaseDocumentProfile : Profile
    {
        public PurchaseDocumentProfile()
        {
            // The cast to enumCancelationType keeps the stored number, so a value with no named
            // member still passes through. The `?? 0` fallbacks mean that, for example, an
            // IssuerOid of null gives an IssuerId of 0. ForeignDocumentDate is never set by the
            // forward map.
            CreateMap<DocumentModel, PurchaseDocumentListElement>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Id))
                .ForMember(dest => dest.Canceled, opt => opt.MapFrom(src => (enumCancelationType)src.Canceled))
                .ForMember(dest => dest.Buffer, opt => opt.MapFrom(src => Convert.ToBoolean(src.Buffer)))
                .ForMember(dest => dest.Settled, opt => opt.MapFrom(src => Convert.ToBoolean(src.Settled)))
                .ForMember(dest => dest.IssuerId, opt => opt.MapFrom(src => src.IssuerOid ?? 0))
                .ForMember(dest => dest.SellerId, opt => opt.MapFrom(src => src.SellerOid))
                .ForMember(dest => dest.DelivererId, opt => opt.MapFrom(src => src.DelivererOid))
                .ForMember(dest => dest.DelivererId, opt => opt.MapFrom(src => src.DelivererOid))
                .ForMember(dest => dest.DepartmentId, opt => opt.MapFrom(src => src.DepartmentOid ?? 0))
                .ForMember(dest => dest.NetValuePLN, opt => opt.MapFrom(src => Convert.ToDecimal(src.NetValuePLN)))
                .ForMember(dest => dest.VatValuePLN, opt => opt.MapFrom(src => Convert.ToDecimal(src.VatValuePLN)))
                .ForMember(dest => dest.NetValue, opt => opt.MapFrom(src => Convert.ToDecimal(src.NetValue)))
                .ForMember(dest => dest.GrossValue, opt => opt.MapFrom(src => Convert.ToDecimal(src.GrossValue)))
                .ForMember(dest => dest.ForeignDocumentDate, opt => opt.Ignore())
                .ReverseMap();
        }
    }
}
