using System;
using AutoMapper;
using PrilaDex.WebAPI.Interface.Reservations.ViewModels;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;

namespace Lorvomex.WebApi.Infrastructure.Mappings
{
    /// <summary>
    /// Maps reservation rows to list elements: each Oid column becomes the matching Id property,
    /// and Quantity and Value go through Convert.ToDecimal.
    /// </summary>
    internal class ReservationProfile : Profile
    {
        public ReservationProfile()
        {
            CreateMap<ReservationModel, ReservationListElement>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Oid))
                .ForMember(dest => dest.ContractorId, opt => opt.MapFrom(src => src.ContractorOid))
                .ForMember(dest => dest.ProductId, opt => opt.MapFrom(src => src.ProductOid))
                .ForMember(dest => dest.WarehouseId, opt => opt.MapFrom(src => src.WarehouseOid))
                .ForMember(dest => dest.Quantity, opt => opt.MapFrom(src => Convert.ToDecimal(src.Quantity)))
                .ForMember(dest => dest.Value, opt => opt.MapFrom(src => Convert.ToDecimal(src.Value)))
                .ForMember(dest => dest.DocumentId, opt => opt.MapFrom(src => src.DocumentOid))
                .ForMember(dest => dest.PositionId, opt => opt.MapFrom(src => src.PositionOid));
        }
    }
}
