/*
 * Posting parameter row with a Flag, Shortcut and Name bound to kod and nazwa, and an int Super.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.Interface.Enums;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class PostingParameter
{
    public int Id { get; set; }

    public short Flag { get; set; }

    [PropertyDefinition(FieldName = "kod")]
    public string Shortcut { get; set; }

    [PropertyDefinition(FieldName = "nazwa")]
    public string Name { get; set; }

    public int Super { get; set; }
}
