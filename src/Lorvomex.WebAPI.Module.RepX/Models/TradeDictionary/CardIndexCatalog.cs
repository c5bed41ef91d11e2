/*
 * Card index catalog node with a name, linked to another catalog entry through ParentId.
 */
namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.Attributes;

public class CardIndexCatalog
{
    public int Id { get; set; }
    public int ParentId { get; set; }
    public string Name { get; set; }
}
