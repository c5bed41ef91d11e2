using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
	/// <summary>
	/// Mapper kojarzący <see cref="SaleCorrectionPositionModel"/> na <see cref="SaleCorrectionPositionElement"/>
	/// oraz <see cref="IEnumerable{T}"/> <see cref="SaleCorrectionPositionModel"/> na <see cref="List{T}"/> <see cref="SaleCorrectionPosition"/>.
	/// </summary>
	public class SaleCorrectionPositionMapper : ISaleCorrectionPositionMapper
	{

	
		/// <summary>
		/// Mapuje obiekt <see cref="SaleCorrectionPositionModel"/> na obiekt <see cref="SaleCorrectionPositionElement"/>.
		/// </summary>
		/// <param name="model">Obiekt danych typu <see cref="SaleCorrectionPositionModel"/></param>
		/// <returns>Zwraca nowy obiekt typu <see cref="SaleCorrectionPositionElement"/>.</returns>
		public SaleCorrectionPositionElement Map(SaleCorrectionPositionModel model)
		{
			// A null model yields null rather than throwing, so a group that lacks one side of the
			// correction leaves that side null.
			if (model == null)
				return null;
			// The enum casts below do not check range: a stored number with no matching member
			// passes through unchanged.
			return new SaleCorrectionPositionElement
			{
				Id = model.Oid,
				SetHeaderId = model.SetHeaderOid,
				ProductId = model.ProductOid,
				ProductCode = model.ProductCode,
				Description = model.Description,
				Quantity = model.Quantity,
				WrittenQuantity = model.EnteredQuantity,
				UnitOfMeasurement = model.UnitOfMeasurement,
				WrittenUnitOfMeasurement = model.EnteredUnitOfMeasurement,
				VatRate = new VatRateBase()
				{
					Id = model.VatRateOid,
					Code = model.VatRate
				},
				PriceKind = (Interface.Enums.enumPriceKind)model.PriceKind,
				SalePriceType = (Interface.Enums.enumSalePriceType)model.SalePriceType,
				PriceValuePLN = model.PriceValuePLN,
				PriceValue = model.PriceValue,
				NetValuePLN = model.NetValuePLN,
				NetValue = model.NetValue,
				VatValuePLN = model.VatValuePLN,
				GrossValue = model.GrossValue
			};
		}

		/// <summary>
		/// mapuje obiekt <see cref="IGrouping{TKey, TElement}"/>  na obiekt <see cref="SaleCorrectionPosition"/>
		/// </summary>
		/// <param name="model">Obiekt danych typu <see cref="IGrouping{TKey, TElement}"/> gdzie <see cref="SaleCorrectionPositionModel"/> jest elementem grupowania dla pozycji korekt</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="SaleCorrectionPosition"/></returns>
		public SaleCorrectionPosition Map(IGrouping<int, SaleCorrectionPositionModel> model)
		{
			if (model == null)
				return null;
			// Rows flagged Compensation form the state before correction and the other rows the
			// state after. Only the first row of each kind is used, and any further rows with the
			// same flag are ignored.
			return new SaleCorrectionPosition
			{
				No = model.Key,
				BeforeCorrection = Map(model.FirstOrDefault(x => x.Compensation)),
				AfterCorrection = Map(model.FirstOrDefault(x => !x.Compensation))
			};
		}

		/// <summary>
		/// Mapuje obiekt <see cref="IEnumerable{T}"/> <see cref="SaleCorrectionPositionModel"/>
		/// na obiekt <see cref="List{T}"/> <see cref="SaleCorrectionPosition"/>.
		/// </summary>
		/// <param name="models">Obiekt danych typu <see cref="IEnumerable{T}"/>
		/// gdzie <see cref="SaleCorrectionPositionModel"/> jest pozycją dokumentu korekty.</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="List{T}"/> <see cref="SaleCorrectionPosition"/></returns>
		public List<SaleCorrectionPosition> Map(IEnumerable<SaleCorrectionPositionModel> models)
		{
			if (models == null)
				return null;

			var result = new List<SaleCorrectionPosition>();

			// Groups come out in the order each No first appears, one result per distinct No.
			// Empty input gives an empty list.
			foreach (var grouped in models.GroupBy(x => x.No))
				result.Add(Map(grouped));

			return result;
		}
	}
}
