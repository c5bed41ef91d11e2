/*
 * Payment registry row. Attributes bind IsActive, PaymentFormId and IsVatRegister to the Active,
 * IdPaymentForm and VatRegister columns.
 */
using PrilaDex.WebAPI.DAL.Attributes;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class PaymentRegistry
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }

    [PropertyDefinition(FieldName = "Active")]
    public bool IsActive { get; set; }
    public int RegistryType { get; set; }

    [PropertyDefinition(FieldName = "IdPaymentForm")]
    public int? PaymentFormId { get; set; }

    [PropertyDefinition(FieldName = "VatRegister")]
    public bool IsVatRegister { get; set; }
}
