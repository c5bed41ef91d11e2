/*
 * Numbering definition tied to a document type through DocumentTypeId. PropertyDefinition
 * attributes bind every member except Id to its column: aktywny, idTypDok, kod, dzial, szablon and
 * numeracja.
 */
namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

using PrilaDex.WebAPI.DAL.Attributes;

public class DocumentNumeration
{
    public int Id { get; set; }

    [PropertyDefinition(FieldName = "aktywny")]
    public bool Active { get; set; }

    [PropertyDefinition(FieldName = "idTypDok")]
    public int DocumentTypeId { get; set; }

    [PropertyDefinition(FieldName = "kod")]
    public string Shortcut { get; set; }

    [PropertyDefinition(FieldName = "dzial")]
    public bool IsDepartmentNumeration { get; set; }

    [PropertyDefinition(FieldName = "szablon")]
    public string Template { get; set; }

    /// <summary>
    /// The numeracja column is read as a NumerationPeriodType enum value.
    /// </summary>
    [PropertyDefinition(FieldName = "numeracja")]
    public NumerationPeriodType NumerationPeriod { get; set; }
}
