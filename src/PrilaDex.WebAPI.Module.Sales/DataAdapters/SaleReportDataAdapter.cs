using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Models.Reports;
using System.Collections.Generic;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales.DataAdapters
{
	/// <summary>
	/// Data adapter dla drukowania sprzedażowych dokumentów
	/// </summary>
	public class SaleReportDataAdapter: BaseReadOnlyDataAdapter<SaleReportModel>
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="unityContainer">unity container</param>
		/// <param name="sqlHelper">sql helper</param>
		public SaleReportDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper)
		{

		}

		/// <summary>
		/// Pobranie pozycji dla drukowania sprzedażowych dokumentów
		/// </summary>
		/// <param name="documentId">Klucz dokumentu</param>
		public List<SaleReportPositionModel> GetPositionList(int documentId)
		{
			List<SqlParameter> Parameters = new();
			// The key goes in as one Int parameter, and "@DocumentOid" must match the procedure's
			// own parameter name. The same holds for "@Oid" further down.
			Parameters.Add(new SqlParameter("@DocumentOid", System.Data.SqlDbType.Int) { Value = documentId });
			// Every procedure name here is the schema and table of the class definition plus a
			// fixed suffix. For example, schema "s" and table "T" give
			// "s.essp_T_RetrievePositionsByDocumentOid". Changing the table mapping renames every
			// procedure this adapter calls.
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrievePositionsByDocumentOid";

			return base.GetList<SaleReportPositionModel>(SPName, Parameters);
		}

		/// <summary>
		/// Pobranie pozycji dla drukowania sprzedażowych dokumentów (w przypadku tworzenia dokumentu na podstawie umowy)
		/// </summary>
		/// <param name="documentId">Klucz dokumentu</param>
		public List<SaleReportPositionModel> GetContractPositionList(int documentId)
		{
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@DocumentOid", System.Data.SqlDbType.Int) { Value = documentId });
			// This takes the same key and returns the same row type as GetPositionList, but serves
			// documents created from a contract. Only the procedure differs.
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveContractPositionsByDocumentOid";

			return base.GetList<SaleReportPositionModel>(SPName, Parameters);
		}

		/// <summary>
		/// Pobranie skojarzeń dla drukowania sprzedażowych dokumentów (sortowanych po dacie wystawienia)
		/// </summary>
		/// <param name="documentId">Klucz dokumentu</param>
		public List<SaleReportSettlementModel> GetNotSettledForPrintDate(int documentId)
		{
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@DocumentOid", System.Data.SqlDbType.Int) { Value = documentId });
			// No sorting is applied here, so the rows keep whatever order the procedure returns.
			// This method and GetNotSettledForIssueDate differ only in the procedure they call.
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveNotSettledDocumentsForPrintDate";

			return base.GetList<SaleReportSettlementModel>(SPName, Parameters);
		}

		/// <summary>
		/// Pobranie skojarzeń dla drukowania sprzedażowych dokumentów (sortowanych po dacie płatności)
		/// </summary>
		/// <param name="documentId">Klucz dokumentu</param>
		public List<SaleReportSettlementModel> GetNotSettledForIssueDate(int documentId)
		{
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@DocumentOid", System.Data.SqlDbType.Int) { Value = documentId });
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveNotSettledDocumentsForIssueDate";

			return base.GetList<SaleReportSettlementModel>(SPName, Parameters);
		}

		/// <summary>
		/// Sprawdzenie czy to faktura końcowa
		/// </summary>
		/// <param name="advancePaymentDkId">id faktury</param>
		public bool IsFinalInvoice(int advancePaymentDkId)
		{
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@Oid", System.Data.SqlDbType.Int) { Value = advancePaymentDkId });
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_IsFinalInvoice";

			// Only a result of exactly 1 counts as a final invoice. A result of 0, 2 or any other
			// value returns false.
			return SQLHelper.ExecuteSPInt (SPName, Parameters) == 1;
		}


		/// <summary>
		/// Pobranie numeru pokwitowania zaliczki
		/// </summary>
		/// <param name="fvDocumentId">Klucz zaliczki</param>
		public string GetReceiptNumber(int fvDocumentId)
		{
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@Oid", System.Data.SqlDbType.Int) { Value = fvDocumentId });
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_GetReceiptNumber";

			// The string is passed back exactly as ExecuteSPString returns it, with no check or
			// trimming.
			return SQLHelper.ExecuteSPString (SPName, Parameters);
		}

		/// <summary>
		/// Pobranie pozycji dla drukowania sprzedażowych dokumentów
		/// </summary>
		/// <param name="documentId">Klucz dokumentu</param>
		public List<SaleReportPositionModel> GetFinalAdvancePaymentPositionsByDocumentOid(int documentId)
		{
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@DocumentOid", System.Data.SqlDbType.Int) { Value = documentId });
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveFinalAdvancePaymentPositionsByDocumentOid";

			return base.GetList<SaleReportPositionModel>(SPName, Parameters);
		}

		/// <summary>
		/// Pobranie zaliczek
		/// </summary>
		/// <param name="documentId">id dokumentu</param>
		public List<SaleReportLinkedAdvanceModel> GetLinkedAdvanceDocuments(int documentId)
		{
			List<SqlParameter> Parameters = new();
			Parameters.Add(new SqlParameter("@DocumentOid", System.Data.SqlDbType.Int) { Value = documentId });
			string SPName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveLinkedAdvanceDocumentsByDocumentOid";

			return base.GetList<SaleReportLinkedAdvanceModel>(SPName, Parameters);
		}
	}
}
