/*
 * Accounting scheme dictionary entry. Id, Shortcut and IsActive are bound to the
 * AccountingSchemeId, AccountingPattern and Active columns, while Name, DocumentType and
 * DocumentTypeId carry no attribute.
 */
namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

using PrilaDex.WebAPI.DAL.Attributes;

public class AccountingScheme
{
    [PropertyDefinition(FieldName = "AccountingSchemeId")]
    public int Id { get; set; }

    [PropertyDefinition(FieldName = "AccountingPattern")]
    public string Shortcut { get; set; }

    public string Name { get; set; }

    public string DocumentType { get; set; }

    public int DocumentTypeId { get; set; }

    [PropertyDefinition(FieldName = "Active")]
    public bool IsActive { get; set; }
}
