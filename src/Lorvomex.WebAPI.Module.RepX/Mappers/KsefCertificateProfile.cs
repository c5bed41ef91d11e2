/*
 * AutoMapper profile that registers a one-way map from KsefCertificate to KsefCertificateDTO, with
 * members matched by name.
 */
using global::AutoMapper;

using PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO;

using Lorvomex.WebAPI.Module.RepX.Models;

namespace Lorvomex.WebAPI.Module.RepX.Mappers;
public class KsefCertificateProfile : Profile
{
	public KsefCertificateProfile()
	{
		CreateMap<KsefCertificate, KsefCertificateDTO>();
	}
}
