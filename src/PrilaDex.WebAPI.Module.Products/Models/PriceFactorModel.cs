/*
 * Read model for one price factor row used in price calculations. Each PropertyDefinition
 * attribute names a result field that differs from the property name, for example Oid to id and
 * Value to price.
 */
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.Module.Products.Models
{

    /// <summary>
    /// Model kwoty bazowej (dane dla wyliczeń cen)
    /// </summary> 
    public class PriceFactorModel : IReadModel
    {
        [PropertyDefinition(FieldName = "id")]
        public int Oid { get; set; }

        [PropertyDefinition(FieldName = "label")]
        public string Code { get; set; }

        [PropertyDefinition(FieldName = "type")]
        public int PriceType { get; set; }

        [PropertyDefinition(FieldName = "price")]
        public decimal Value { get; set; }

        [PropertyDefinition(FieldName = "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// The references from PriceListOid through ProductKindOid, plus DepartmentOid, are
        /// nullable, so a row may leave any of them unset.
        /// </summary>
        [PropertyDefinition(FieldName = "priceListId")]
        public int? PriceListOid { get; set; }

        [PropertyDefinition(FieldName = "contractorId")]
        public int? ContractorOid { get; set; }

        [PropertyDefinition(FieldName = "contractorKindId")]
        public int? ContractorKindOid { get; set; }

        [PropertyDefinition(FieldName = "productId")]
        public int? ProductOid { get; set; }

        [PropertyDefinition(FieldName = "productKindId")]
        public int? ProductKindOid { get; set; }

        /// <summary>
        /// Despite its name, Type is a bool bound to isPrice; the integer price type is held in
        /// PriceType.
        /// </summary>
        [PropertyDefinition(FieldName = "isPrice")]
        public bool Type { get; set; }

        [PropertyDefinition(FieldName = "departmentId")]
        public int? DepartmentOid { get; set; }

        [PropertyDefinition(FieldName = "priority")]
        public int Priority { get; set; }

        /// <summary>
        /// MinimalPriority maps minJoinPriority and ConnectionType maps joinOption, so property and
        /// field names must not be assumed to match.
        /// </summary>
        [PropertyDefinition(FieldName = "minJoinPriority")]
        public int MinimalPriority { get; set; }

        [PropertyDefinition(FieldName = "joinOption")]
        public int ConnectionType { get; set; }

        [PropertyDefinition(FieldName = "isTimeAvailable")]
        public bool TimeLimited { get; set; }
    }
}
