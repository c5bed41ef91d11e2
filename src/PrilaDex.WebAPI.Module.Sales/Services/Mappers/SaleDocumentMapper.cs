using PrilaDex.WebAPI.Core.Helpers;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
	/// <summary>
	/// Mapper kojarzący <see cref="SaleDocumentModel"/> na <see cref="SaleDocument"/>
	/// oraz <see cref="IEnumerable{T}"/> <see cref="SaleDocumentListElementModel"/> na <see cref="List{T}"/> <see cref="SaleDocumentListElement"/>.
	/// </summary>
	public class SaleDocumentMapper : ISaleDocumentMapper

	{
		/// <summary>
		/// Used only by Map for the JPK_V7 attributes. The list mappings never touch it.
		/// </summary>
		private readonly IJPK_V7DocumentAttributeMapper jpk_V7DocumentAttributeMapper;

		public SaleDocumentMapper(IJPK_V7DocumentAttributeMapper jpk_V7DocumentAttributeMapper)
		{
			this.jpk_V7DocumentAttributeMapper = jpk_V7DocumentAttributeMapper;
		}

		/// <summary>
		/// Mapuje obiekt <see cref="SaleDocumentModel"/> na obiekt <see cref="SaleDocument"/>.
		/// </summary>
		/// <param name="model">Obiekt danych typu <see cref="SaleDocumentModel"/>.</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="SaleDocument"/>.</returns>
		public SaleDocument Map(SaleDocumentModel model)
		{
			// A null model gives null rather than an empty document.
			if (model == null)
				return null;
			// Unlike SaleCorrection, this view model gets Description instead of CorrectionReason
			// and the three external id fields, and it has no MasterDocumentOid. The address
			// blocks use nested initialisers without new. These set properties on the instances
			// SaleDocument already holds, so each of them must be created by SaleDocument itself.
			return new SaleDocument
			{
				Id = model.Oid,
				DocumentNumber = model.DocumentNumber,
				Active = model.Active,
				Canceled = (enumCancelationType)model.Canceled,
				Buffer = model.Buffer == 1,
				Settled = model.Settled == 1,
				Fisacal = (enumFiscalizationStatus)model.Fiscal,
				eInvoice = model.eInvoice,
				SplitPayment = model.SplitPayment,
				IssueDate = model.IssueDate,
				SaleDate = model.SaleDate,
				MaturityDate = model.MaturityDate,
				TypeCode = model.TypeCode,
				Series = model.Series,
				NumberInSeries = model.NumberInSeries,
				IssuerId = model.IssuerOid,
				BuyerId = model.BuyerOid,
				BuyerAddressId = model.BuyerAddressOid,
				RecipientId = model.RecipientOid,
				RecipientAddressId = model.RecipientAddressOid,
				ThirdPartyContractorId = model.ThirdPartyContractorId,
				ThirdPartyContractorAddressId = model.ThirdPartyContractorAddressId,
				ReceivedBy = model.ReceivedBy,
				DepartmentId = model.DepartmentOid,
				PriceKind = (enumPriceKind)model.PriceKind,
				SalePriceType = (enumSalePriceType)model.SalePriceType,
				NetValue = model.NetValue,
				NetValuePLN = model.NetValuePLN,
				VatValuePLN = model.VatValuePLN,
				GrossValue = model.GrossValue,
				Currency = model.Currency,
				CurrencyRate = model.CurrencyRate,
				CurrencyRateCIT = model.CurrencyRateCIT,
				PaymentRegistryId = model.PaymentRegistryOid,
				PaymentFormId = model.PaymentFormOid,
				Description = model.Description,
				Marker = model.Marker,
				CatalogId = model.CatalogOid,
				KindId = model.KindOid,
				Note = model.Note,
				JPK_V7Attributes = jpk_V7DocumentAttributeMapper.Map(model.JPK_V7Attributes),
				StatusKSeF = model.StatusKSeF,
				NumberKSeF = model.NumberKSeF,
				IssueDateKSeF = model.IssueDateKSeF,
				eArchiveId = model.eArchiveId,
				BuyerAddress =
				{
					Name = model.BuyerName,
					NIP = model.BuyerNIP,
					City = model.BuyerCity,
					PostCode = model.BuyerPostCode,
					Street = model.BuyerStreet,
					HouseNo = model.BuyerHouseNo,
					ApartmentNo = model.BuyerApartmentNo,
					CountryId = model.BuyerCountryId
				},
				RecipientAddress =
				{
					Name = model.RecipientName,
					NIP = model.RecipientNIP,
					City = model.RecipientCity,
					PostCode = model.RecipientPostCode,
					Street = model.RecipientStreet,
					HouseNo = model.RecipientHouseNo,
					ApartmentNo = model.RecipientApartmentNo,
					CountryId = model.RecipientCountryId
				},
				ThirdPartyContractorAddress =
				{
					Name = model.ThirdPartyContractorName,
					NIP = model.ThirdPartyContractorNIP,
					City = model.ThirdPartyContractorCity,
					PostCode = model.ThirdPartyContractorPostCode,
					Street = model.ThirdPartyContractorStreet,
					HouseNo = model.ThirdPartyContractorHouseNo,
					ApartmentNo = model.ThirdPartyContractorApartmentNo,
					CountryId = model.ThirdPartyContractorCountryId
				},
				TypeExternal = model.TypeExternal,
				IdExternal = model.IdExternal,
				Id2External = model.Id2External,
				IsSmeProcedure = model.IsSmeProcedure,
				InvoiceKind = UtilityProvider.DetermineIssueInvoiceKind(model.StatusKSeF, model.eInvoice)
			};
		}

		/// <summary>
		/// Mapuje obiekt <see cref="SaleDocumentListElementModel"/> na obiekt <see cref="SaleDocumentListElement"/>.
		/// </summary>
		/// <param name="model">Obiekt danych typu <see cref="SaleDocumentListElementModel"/>.</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="SaleDocumentListElement"/>.</returns>
		public SaleDocumentListElement MapListElement(SaleDocumentListElementModel model)
		{
			// List elements carry a reduced field set: no addresses, payment, currency rates or
			// JPK_V7 attributes. They do carry IncomeValue, which the full document mapping does
			// not set. Buffer and Settled follow the same rule as Map: only 1 is true.
			if (model == null)
				return null;
			return new SaleDocumentListElement
			{
				Id = model.Oid,
				DocumentNumber = model.DocumentNumber,
				Active = model.Active,
				Canceled = (enumCancelationType)model.Canceled,
				Buffer = model.Buffer == 1,
				Settled = model.Settled == 1,
				IssueDate = model.IssueDate,
				SaleDate = model.SaleDate,
				MaturityDate = model.MaturityDate,
				TypeCode = model.TypeCode,
				Series = model.Series,
				NumberInSeries = model.NumberInSeries,
				IssuerId = model.IssuerOid,
				BuyerId = model.BuyerOid,
				RecipientId = model.RecipientOid,
				DepartmentId = model.DepartmentOid,
				ThirdPartyContractorId = model.ThirdPartyContractorId,
				NetValuePLN = model.NetValuePLN,
				VatValuePLN = model.VatValuePLN,
				NetValue = model.NetValue,
				GrossValue = model.GrossValue,
				IncomeValue = model.IncomeValue,
				Currency = model.Currency,
				Description = model.Description,
				IsSmeProcedure = model.IsSmeProcedure,
				TypeExternal = model.TypeExternal,
				IdExternal = model.IdExternal,
				Id2External = model.Id2External,
				InvoiceKind = UtilityProvider.DetermineIssueInvoiceKind(model.StatusKSeF, model.eInvoice)
			};
		}

		/// <summary>
		/// Mapuje obiekt <see cref="IEnumerable{T}"/> <see cref="SaleDocumentListElementModel"/>
		/// na obiekt <see cref="List{T}"/> <see cref="SaleDocumentListElement"/>.
		/// </summary>
		/// <param name="models">Obiekt danych typu <see cref="IEnumerable{T}"/>
		/// gdzie <see cref="SaleDocumentListElementModel"/> jest listą elementów.</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="List{T}"/> <see cref="SaleDocumentListElement"/>.</returns>
		public List<SaleDocumentListElement> MapListElement(IEnumerable<SaleDocumentListElementModel> models)
		{
			// A null sequence gives null and an empty one an empty list. A null item inside
			// becomes a null entry, so the result keeps the source order and count.
			if (models == null)
				return null;
			var result = new List<SaleDocumentListElement>();
			foreach (var model in models)
				result.Add(MapListElement(model));
			return result;
		}

		/// <summary>
		/// Mapuje obiekt <see cref="SaleDocumentIncrementalListElementModel"/> na obiekt <see cref="IncrementalSyncListElement{T}"/>.
		/// </summary>
		/// <param name="model">Obiekt danych typu <see cref="SaleDocumentIncrementalListElementModel"/>.</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="IncrementalSyncListElement{T}"/> gdzie T jest <see cref="SaleDocumentListElement"/>.</returns>
		public IncrementalSyncListElement<SaleDocumentListElement> MapListElement(SaleDocumentIncrementalListElementModel model)
		{
			if (model == null)
				return null;
			var result = new IncrementalSyncListElement<SaleDocumentListElement>();
			result.Id = model.Oid;
			result.ModifiedAt = model.ModifiedAt;
			// The stored ModifyKind is cast straight to the sync enum, so the stored numbers must
			// match its members.
			result.ModifyType = (enumIncrementalSyncModifyType)model.ModifyKind;
			// For deletions only Id, ModifiedAt and ModifyType are set and Object stays unset.
			// Every other kind also carries the mapped list fields.
			if (result.ModifyType != enumIncrementalSyncModifyType.Delete)
				result.Object = MapListElement(model as SaleDocumentListElementModel);
			return result;
		}


		/// <summary>
		/// Mapuje obiekt <see cref="IEnumerable{T}"/> <see cref="SaleDocumentIncrementalListElementModel"/>
		/// na obiekt <see cref="List{T}"/> <see cref="IncrementalSyncListElement{T}"/>.
		/// </summary>
		/// <param name="models">Obiekt danych typu <see cref="IEnumerable{T}"/>
		/// gdzie <see cref="SaleDocumentIncrementalListElementModel"/> jest listą elementów.</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="List{T}"/> <see cref="IncrementalSyncListElement{T}"/> gdzie T jest <see cref="SaleDocumentListElement"/>.</returns>
		public List<IncrementalSyncListElement<SaleDocumentListElement>> MapListElement(IEnumerable<SaleDocumentIncrementalListElementModel> models)
		{
			if (models == null)
				return null;
			// Same rules as the plain list overload: null in gives null out, and null items stay
			// as null entries.
			var result = new List<IncrementalSyncListElement<SaleDocumentListElement>>();
			foreach (var model in models)
				result.Add(MapListElement(model));
			return result;
		}

		/// <summary>
		/// Tworzy nowy obiekt typu <see cref="Page{T}"/> gdzie T jest <see cref="SaleDocumentListElement"/>.
		/// </summary>
		/// <param name="page">Numer strony</param>
		/// <param name="limitPerPage">Limit dokumentów na stronę</param>
		/// <param name="orderByType">Definicja sortowania</param>
		/// <param name="data">Lista dokumetów znajdujących się na stronie</param>
		/// <param name="totalElementCount">Łączna ilość elementów</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="Page{T}"/> gdzie T jest <see cref="SaleDocumentListElement"/>.</returns>
		public Page<SaleDocumentListElement> MapPagedDocument(int page, int limitPerPage, enumOrderByType orderByType, IEnumerable<SaleDocumentListElementModel> data, int totalElementCount)
		{
			// Data comes from the list overload, so a null data sequence leaves Data null. Page
			// number, limit, ordering and total are passed through unchanged, without any check
			// against the size of data.
			return new Page<SaleDocumentListElement>()
			{
				Data = MapListElement(data),
				PageNumber = page,
				LimitPerPage = limitPerPage,
				OrderBy = orderByType,
				TotalItems = totalElementCount
			};
		}

	}
}
