/*
 * Answers licence queries by asking the repository for the licence XML and deserializing it into
 * LicenceData on every call, with nothing cached. Module lookups search the deserialized licences
 * by module code.
 */
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using PrilaDex.WebAPI.Core.Extensions;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.OnlineLicencing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
	public class LicenceService : ILicenceService
	{
		private readonly IExtendedDbLicenceRepository _licenceRepository;
		private readonly IXmlDeserializer _xmlDeserializer;

		public LicenceService(ITargetInfoProvider targetInfoProvider, IExtendedDbLicenceRepository licenceRepository, IXmlDeserializer xmlDeserializer)
		{
			_licenceRepository = licenceRepository;
			_xmlDeserializer = xmlDeserializer;
		}

		public IEnumerable<Licence> AvailableLicences()
		{
			// Each call reads and deserializes the licence again, so repeated queries see the
			// current repository content.
			return GetLicence().Licences.Items;
		}

		public async Task<IEnumerable<Licence>> AvailableLicencesAsync(System.Threading.CancellationToken cancellationToken)
		{
			return (await GetLicenceAsync(cancellationToken))
				.Licences
				.Items;
		}

		/// <summary>
		/// Returns null when no licence has the module code; when several do, the first one wins.
		/// </summary>
		public Licence GetModuleLicence(string moduleCode) =>
			AvailableLicences()
				.FirstOrDefault(l => l.Module == moduleCode);

		public string GetXml(object licenceData)
		{
			using (var stringWriter = new System.IO.StringWriter())
			{
				// The serializer is built for the runtime type of the argument, so derived types
				// are written with their own members.
				var xmlSerializer = new System.Xml.Serialization.XmlSerializer(licenceData.GetType());
				xmlSerializer.Serialize(stringWriter, licenceData);
				return stringWriter.ToString();
			}
		}

		public bool IsModuleLicenced(string moduleCode)
		{
			return AvailableLicences().Any(l => l.Module == moduleCode);
		}

		/// <summary>
		/// A module counts as expired when it has no licence or no "Main" functionality.
		/// </summary>
		public bool IsModuleExpired(string moduleCode)
		{
			var licence = AvailableLicences().FirstOrDefault(l => l.Module == moduleCode);
			if (licence is null)
			{
				return true;
			}

			Functionality function = licence.Functionalities.FirstOrDefault(f => f.Code == "Main");
			if (function is null)
			{
				return true;
			}

			// Only the date part of today is compared, so a ValidTo equal to today is already
			// expired.
			return function.ValidTo <= DateTime.Now.Date;
		}

		private LicenceData GetLicence() => _xmlDeserializer.Deserialize<LicenceData>(_licenceRepository.GetLicence());

		/// <summary>
		/// The token is checked once before the repository call and is not passed to it; when
		/// cancellation was already requested, the result is null.
		/// </summary>
		private async Task<LicenceData> GetLicenceAsync(System.Threading.CancellationToken cancellationToken) =>
			cancellationToken.IsCancellationRequested
				? null
				: _xmlDeserializer.Deserialize<LicenceData>(await _licenceRepository.GetLicenceAsync());

		public string TargetId => GetLicence().Licences.TargetId;
		/// <summary>
		/// For a module with functionalities "Main" and "X", this gives three entries: "Sessions",
		/// "Main" and "X".
		/// </summary>
		public List<LicenceInfo> GetLicenceInfos(string moduleCode)
		{
			var licence = AvailableLicences().FirstOrDefault(l => l.Module == moduleCode);
			if (licence is null)
			{
				return Enumerable.Empty<LicenceInfo>().ToList();
			}

			var licenceInfos = new List<LicenceInfo>();

			// The Sessions entry takes the session limit of "Main", or 0 when the module has no
			// "Main" functionality.
			licenceInfos.Add(new LicenceInfo
			{
				Module = moduleCode,
				Feature = "Sessions",
				ValueInt = licence.Functionalities
					.FirstOrDefault(f => f.Code == "Main")
					?.GetSessionLimit() ?? default,
			});

			licenceInfos.AddRange(
				licence.Functionalities.Select(f => new LicenceInfo
				{
					Module = moduleCode,
					Feature = f.Code,
					ValueInt = f.UseLimit,
					ValueBool = true,
					ValueDateTime = f.ValidTo,
				}));

			return licenceInfos;
		}
	}
}
