/*
 * Lists the ways an invoice can be issued: no KSeF, paper, e-invoice, or a structured invoice sent
 * to KSeF either by hand or automatically. EnumExt.GetDescription can read the Description texts.
 */
using System.ComponentModel;

namespace PrilaDex.WebAPI.Base.Enums
{
    public enum IssueInvoiceKind
    {
        [Description(@"Bez KSeF")]
        Legacy = -1,

        [Description(@"Faktura papierowa")]
        ForcedPaper = 0,

        [Description(@"eFaktura do KSeF")]
        EInvoice = 1,

        [Description(@"Faktura ustrukturyzowana - fakture należy wysłać do KSeF z operacji w kartotece")]
        StructuredToKsefManual = 2,

        [Description(@"Faktura ustrukturyzowana - automatyczna wysyłka do Krajowego Systemu e-Faktur")]
        StructuredToKsefAutoGov = 3,

        [Description(@"Faktura ustrukturyzowana - automatyczna wysyłka tylko do Lorvomex KSeF")]
        StructuredToKsefAutoSymf = 4,

        // Wartość domyślna tras ({invoiceKind:IssueInvoiceKind=-1}) pod nazwami używanymi w kontrolerach (moduł Sales)
        [Description(@"Bez KSeF")]
        Default = Legacy,

        /// <summary>
        /// Legacy, Default and Receipt all have the value -1 and the same Description, so
        /// GetDescription returns the same text whichever of the names ToString picks.
        /// </summary>
        [Description(@"Bez KSeF")]
        Receipt = Legacy
    }
}
