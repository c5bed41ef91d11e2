/*
 * Payment form row whose Client and Days members are bound to the klient and long columns.
 */
using PrilaDex.WebAPI.DAL.Attributes;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class PaymentForm
{
    public int Id { get; set; }

    public string Name { get; set; }

    [PropertyDefinition(FieldName = "klient")]
    public int Client { get; set; }

    public int Active { get; set; }

    /// <summary>
    /// Derived from the int Active column: any positive value means active. For example, 1 gives
    /// true, while 0 and -1 give false. It is read-only, so change Active to toggle it.
    /// </summary>
    public bool IsActive { get =>  Active > 0; }

    public int RegistryType { get; set; }

    [PropertyDefinition(FieldName = "long")]
    public int Days { get; set; }

}
