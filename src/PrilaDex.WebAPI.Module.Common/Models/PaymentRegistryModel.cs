/*
 * Read model for a payment registry row, mapped to the WS_PaymentRegistries table through the
 * ClassDefinition attribute, with its identifier, code and account number.
 */
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Rejestr płatności (kasa, rachunek bankowy).
    /// </summary>
    [ClassDefinition(TableName = "WS_PaymentRegistries")]
    public class PaymentRegistryModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        public string AccountNumber { get; set; }
    }
}
