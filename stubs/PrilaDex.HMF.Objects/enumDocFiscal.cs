// Stand-in for PrilaDex.Enums.enumDocFiscal of the Handel ERP objects (not served): fiscal state of a sale document.
namespace PrilaDex.Enums
{
    public enum enumDocFiscal
    {
        dfNotFiscalized = 0,
        dfFiscalized = 1
    }
}
