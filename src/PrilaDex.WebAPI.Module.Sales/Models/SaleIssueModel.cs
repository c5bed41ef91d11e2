namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleIssueModel
	{
		public SaleIssueModel()
		{
			// Both start at -1, so an unset result is not mistaken for a zero id.
			IssuedDocumentId = -1;
			Character = -1;
		}

		// ID dokumentu wystawionego
		public int IssuedDocumentId { get; set; }

		// Charakter wystawionego dokumentu
		public int Character { get; set; }

	}
}
