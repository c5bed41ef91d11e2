using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	/// <summary>
	/// Mapped to WS_Sales, the same table as SaleDocumentModel, but exposes only fiscal-status
	/// fields.
	/// </summary>
	[ClassDefinition(
		TableName = "WS_Sales")]
	public class SaleDocumentFiscalStatusModel
	{
		/// <summary>
		/// Unikalny identyfikator dokumentu sprzedaży
		/// </summary>
		public int Oid
		{
			get;
			set;
		}
		/// <summary>
		/// Numer dokumentu unikalny
		/// </summary>
		public string DocumentNumber
		{
			get;
			set;
		}

		/// <summary>
		/// czy dokument jest w buforze
		/// </summary>
		public bool IsBuffer
		{
			get;
			set;
		}

		/// <summary>
		/// Status dokumentu dotyczący fiskalizacji
		/// </summary>
		public short Fiscal
		{ get; set; }  //short:WS_Sales.Fiscal 
	}
}
