namespace PrilaDex.WebAPI.Base.Enums
{
    public enum StatusInvoiceKind
    {
        NoInvoice = -1,
        ForcedPaper = 0,
        EInvoice = 1,
        Structured = 2
    }
}
