/*
 * Price type dictionary entry with name, symbol, and active and gross flags; IsDefinedType is
 * bound to the DefinedType column.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.Interface.Enums;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class PriceType
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Symbol { get; set; }

    public bool IsActive { get; set; }

    public bool IsGross { get; set; }

    [PropertyDefinition(FieldName = "DefinedType")]
    public bool IsDefinedType { get; set; }
}
