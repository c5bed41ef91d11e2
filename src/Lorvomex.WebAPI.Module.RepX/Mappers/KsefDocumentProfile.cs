/*
 * AutoMapper profile that maps KsefDocument to KsefDocumentDTO and, through ReverseMap, back
 * again.
 */
using PrilaDex.Handel.Interfaces.DTO.Ksef;

using Lorvomex.WebAPI.Module.RepX.Models.DTO;

namespace Lorvomex.WebAPI.Module.RepX.Mappers;
public class KsefDocumentProfile : AutoMapper.Profile
{
	public KsefDocumentProfile()
	{
		CreateMap<KsefDocument, KsefDocumentDTO>().ReverseMap();
	}
}
