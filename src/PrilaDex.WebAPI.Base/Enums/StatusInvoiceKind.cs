/*
 * Invoice status kinds from -1 (no invoice) to 2 (structured), plus alias names that reuse those
 * same values.
 */
namespace PrilaDex.WebAPI.Base.Enums
{
    public enum StatusInvoiceKind
    {
        NoInvoice = -1,
        ForcedPaper = 0,
        EInvoice = 1,
        Structured = 2,

        // Nazwy używane przez UtilityProvider.DetermineIssueInvoiceKind (PrilaDex.WebAPI.Core)
        Einvoice = EInvoice,
        EinvoiceFromValue = Structured,
        Normaly = ForcedPaper
    }
}
