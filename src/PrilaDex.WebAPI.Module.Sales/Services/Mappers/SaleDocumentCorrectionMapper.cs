using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
	/// <summary>
	/// Mapper kojarzący <see cref="SaleDocumentCorrectionModel"/> na <see cref="SaleDocumentCorrection"/>
	/// oraz <see cref="IEnumerable{T}"/> <see cref="SaleDocumentCorrectionModel"/> na <see cref="List{T}"/> <see cref="SaleDocumentCorrection"/>.
	/// </summary>
	public class SaleDocumentCorrectionMapper : ISaleDocumentCorrectionMapper
	{


		/// <summary>
		/// Mapuje obiekt <see cref="SaleDocumentCorrectionModel"/> na obiekt <see cref="SaleDocumentCorrection"/>.
		/// </summary>
		/// <param name="model">Obiekt danych typu <see cref="SaleDocumentCorrectionModel"/>.</param>
		/// <param name="no">Porzadkowy numer na liście korekt</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="SaleDocumentCorrection"/>.</returns>
		public SaleDocumentCorrection Map(SaleDocumentCorrectionModel model, int no)
		{
			if (model == null)
				return null;
			// No comes from the caller, not from the model, so it is the position in the sorted
			// list.
			return new SaleDocumentCorrection
			{
				No = no,
				Id = model.Oid,
				DocumentNumber = model.DocumentNumber,
				SaleDate = model.SaleDate,
				IssueDate = model.IssueDate
			};
		}

		/// <summary>
		/// Mapuje obiekt <see cref="IEnumerable{T}"/> <see cref="SaleDocumentCorrectionModel"/>
		/// na obiekt <see cref="List{T}"/> <see cref="SaleDocumentCorrection"/>.
		/// </summary>
		/// <param name="models">Obiekt danych typu <see cref="IEnumerable{T}"/>
		/// gdzie <see cref="SaleDocumentCorrectionModel"/> jest dokumentem korekty.</param>
		/// <returns>Zwraca nowy obiekt typu <see cref="List{T}"/> <see cref="SaleDocumentCorrection"/>.</returns>
		public List<SaleDocumentCorrection> Map(IEnumerable<SaleDocumentCorrectionModel> models)
		{
			if (models == null)
				return null;
			var no = 1;
			var result = new List<SaleDocumentCorrection>();
			// Models without a No sort last, and the stable OrderBy keeps input order among ties.
			// For No values 5, null, 2 the results are numbered 1, 2, 3 in the order 2, 5, null. A
			// null element throws here.
			foreach (var model in models.OrderBy(x => x.No ?? int.MaxValue))
			{
				result.Add(Map(model,no));
				no++;
			}
			return result;
		}
	}
}
