/*
 * Payment registry row with an id, code, name and numeric RegistryType.
 */
namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class DepartmentPaymentRegistries
{
    public int Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public int RegistryType { get; set; }
}
