/*
 * AutoMapper profile that registers a one-way map from KsefCertificatesUser to
 * KsefCertificatesUserDTO, with members matched by name.
 */
using PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO;

using Lorvomex.WebAPI.Module.RepX.Models;

namespace Lorvomex.WebAPI.Module.RepX.Mappers;
public class KsefCertificatesUserProfile : AutoMapper.Profile
{
	public KsefCertificatesUserProfile()
	{
		CreateMap<KsefCertificatesUser, KsefCertificatesUserDTO>();
	}
}
