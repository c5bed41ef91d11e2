/*
 * Registers an AutoMapper mapping from the warehouse document database model to the list element
 * view model, and the reverse direction. The Oid fields are copied to the matching Id properties,
 * Canceled is cast to the cancelation enum, and Buffer and Settled pass through Convert.ToBoolean.
 * For four Subtyp codes, each of the four money amounts is negated, so those documents appear with
 * the opposite sign in lists.
 */
using System;
using AutoMapper;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Warehouse.ViewModels;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;

namespace Lorvomex.WebApi.Infrastructure.Mappings
{
    internal class WarehouseDocumentProfile : Profile
    {
        /// <summary>
        /// The maps exist only in a mapper configuration that constructs this profile, because they
        /// are registered in this constructor.
        /// </summary>
        public WarehouseDocumentProfile()
        {
            // Each money value goes through Convert.ToDecimal and is negated when Subtyp is 74,
            // 89, 82 or 131. For example, a NetValue of 250 with Subtyp 89 becomes -250, while
            // with any other Subtyp it stays 250. ReverseMap adds the opposite direction, but the
            // negation, casts and conversions are written only for the forward map.
            CreateMap<WarehouseDocumentModel, WarehouseDocumentListElement>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Oid))
                .ForMember(dest => dest.DocumentNumber, opt => opt.MapFrom(src => src.DocumentNumber))
                .ForMember(dest => dest.Active, opt => opt.MapFrom(src => src.Active))
                .ForMember(dest => dest.Canceled, opt => opt.MapFrom(src => (enumCancelationType)src.Canceled))
                .ForMember(dest => dest.Buffer, opt => opt.MapFrom(src => Convert.ToBoolean(src.Buffer)))
                .ForMember(dest => dest.Settled, opt => opt.MapFrom(src => Convert.ToBoolean(src.Settled)))
                .ForMember(dest => dest.IssueDate, opt => opt.MapFrom(src => src.IssueDate))
                .ForMember(dest => dest.OperationDate, opt => opt.MapFrom(src => src.OperationDate))
                .ForMember(dest => dest.MaturityDate, opt => opt.MapFrom(src => src.MaturityDate))
                .ForMember(dest => dest.TypeCode, opt => opt.MapFrom(src => src.TypeCode))
                .ForMember(dest => dest.Series, opt => opt.MapFrom(src => src.Series))
                .ForMember(dest => dest.NumberInSeries, opt => opt.MapFrom(src => src.NumberInSeries))
                .ForMember(dest => dest.IssuerId, opt => opt.MapFrom(src => src.IssuerOid))
                .ForMember(dest => dest.ContractorId, opt => opt.MapFrom(src => src.ContractorOid))
                .ForMember(dest => dest.ReceivingWarehouseId, opt => opt.MapFrom(src => src.ReceivingWarehouseOid))
                .ForMember(dest => dest.WarehouseId, opt => opt.MapFrom(src => src.WarehouseOid))
                .ForMember(dest => dest.NetValue,
                    opt => opt.MapFrom(src => (src.Subtyp == 74 || src.Subtyp == 89 || src.Subtyp == 82 || src.Subtyp == 131) ? (Convert.ToDecimal(src.NetValue) * -1) : Convert.ToDecimal(src.NetValue)))
                .ForMember(dest => dest.DocumentValue,
                    opt => opt.MapFrom(src => (src.Subtyp == 74 || src.Subtyp == 89 || src.Subtyp == 82 || src.Subtyp == 131) ? (Convert.ToDecimal(src.DocumentValue) * -1) : Convert.ToDecimal(src.DocumentValue)))
                .ForMember(dest => dest.IncomeValue,
                    opt => opt.MapFrom(src => (src.Subtyp == 74 || src.Subtyp == 89 || src.Subtyp == 82 || src.Subtyp == 131) ? (Convert.ToDecimal(src.IncomeValue) * -1) : Convert.ToDecimal(src.IncomeValue)))
                .ForMember(dest => dest.OutcomeValue,
                    opt => opt.MapFrom(src => (src.Subtyp == 74 || src.Subtyp == 89 || src.Subtyp == 82 || src.Subtyp == 131) ? (Convert.ToDecimal(src.OutcomeValue) * -1) : Convert.ToDecimal(src.OutcomeValue)))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(src => src.Description))
                .ReverseMap();
        }
    }
}
