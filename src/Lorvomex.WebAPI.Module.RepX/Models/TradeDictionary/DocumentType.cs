/*
 * Document type dictionary row. PropertyDefinition attributes bind most members to columns such as
 * typ, charakter, kod and nazwa. The nullable ids link registers, an accounting scheme, an
 * associated document, billing-period settings, and the advance, final advance and correction
 * document types.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class DocumentType
{
    public int Id { get; set; }

    [PropertyDefinition(FieldName = "flag")]
    public short Flag { get; set; }

    [PropertyDefinition(FieldName = "aktywny")]
    public bool Active { get; set; }

    /// <summary>
    /// typ and charakter are read as DocumentBaseTypeEnum and DocumentTypeEnum values rather than
    /// raw numbers.
    /// </summary>
    [PropertyDefinition(FieldName = "typ")]
    public DocumentBaseTypeEnum BaseType { get; set; }

    [PropertyDefinition(FieldName = "charakter")]
    public DocumentTypeEnum Type { get; set; }

    /// <summary>
    /// Nullable, so a type may have no datarej value.
    /// </summary>
    [PropertyDefinition(FieldName = "datarej")]
    public DocumentTypeInRegisterDateEnum? InRegisterDate { get; set; }

    [PropertyDefinition(FieldName = "kod")]
    public string Code { get; set; }

    [PropertyDefinition(FieldName = "nazwa")]
    public string Name { get; set; }

    [PropertyDefinition(FieldName = "opis")]
    public string Description { get; set; }

    [PropertyDefinition(FieldName = "idRejestr")]
    public int? RegisterId { get; set; }

    [PropertyDefinition(FieldName = "idRejestrNP")]
    public int? RegisterIdNp { get; set; }

    [PropertyDefinition(FieldName = "idRejestrOO")]
    public int? RegisterIdOO { get; set; }

    /// <summary>
    /// terminRozl is read into a short, so it is limited to the short range.
    /// </summary>
    [PropertyDefinition(FieldName = "terminRozl")]
    public short DeadlineDays { get; set; }

    [PropertyDefinition(FieldName = "idSchematKs")]
    public int? AccountingSchemaId { get; set; }

    /// <summary>
    /// jpk_v7 is kept as a string.
    /// </summary>
    [PropertyDefinition(FieldName = "jpk_v7")]
    public string JpkV7Initial { get; set; }
    /// <summary>
    /// Unlike its neighbours, jpkRodzaj has no PropertyDefinition attribute; the same is true of Id
    /// and ZeroVatRate.
    /// </summary>
    public short jpkRodzaj { get; set; }

    [PropertyDefinition(FieldName = "idDokSkojarz")]
    public int? AssociatedDocId { get; set; }

    /// <summary>
    /// The three billing-period members are all nullable, so any of them may be absent.
    /// </summary>
    [PropertyDefinition(FieldName = "billingPeriod")]
    public short? BillingPeriod { get; set; }

    [PropertyDefinition(FieldName = "billingPeriodType")]
    public int? BillingPeriodType { get; set; }

    [PropertyDefinition(FieldName = "billingPeriodSerie")]
    public int? BillingPeriodTypeSeries { get; set; }

    public bool ZeroVatRate { get; set; }

    /// <summary>
    /// The advance, final advance and correction type ids are each nullable, so each link is
    /// optional.
    /// </summary>
    [PropertyDefinition(FieldName = "idDokZal")]
    public int? AdvanceInvoiceTypeId { get; set; }

    [PropertyDefinition(FieldName = "idDokZalKon")]
    public int? FinalAdvanceInvoiceTypeId { get; set; }

    [PropertyDefinition(FieldName = "idDokKoryg")]
    public int? CorrectionTypeId { get; set; }
}
