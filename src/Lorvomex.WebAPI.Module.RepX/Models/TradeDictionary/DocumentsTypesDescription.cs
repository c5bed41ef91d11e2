/*
 * Description text for a document type, keyed by Id and tagged with a
 * DocumentsTypesDescriptionsEnum value from the Repositories namespace.
 */
using Lorvomex.WebAPI.Module.RepX.Repositories;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;
public class DocumentsTypesDescription
{
	public int Id { get; set; }
	public string Description { get; set; }
	public DocumentsTypesDescriptionsEnum IdDocumentType { get; set; }
}
