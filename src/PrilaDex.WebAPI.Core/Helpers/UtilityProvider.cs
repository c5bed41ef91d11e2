using PrilaDex.WebAPI.Base.Enums;

namespace PrilaDex.WebAPI.Core.Helpers
{
    /// <summary>
    /// Serwis z kilkoma metodami pomocniczymi używanymi w projekcie
    /// </summary>
    public static class UtilityProvider
    {
        /// <summary>
        /// Metoda określająca rodzaj dokumentu zgodnie z logiką zawartą we wcześniejszych projektach
        /// </summary>
        /// <param name="statusKSeF"></param>
        /// <param name="eInvoice"></param>
        /// <returns></returns>
        public static StatusInvoiceKind DetermineIssueInvoiceKind(int? statusKSeF, bool? eInvoice)
        {
            // An explicit e-invoice flag wins over any KSeF status.
            if (eInvoice == true)
            {
                return StatusInvoiceKind.Einvoice;
            }

            // A missing status counts as 0.
            statusKSeF = statusKSeF ?? 0;

            // Any non-zero status, including a negative one, counts as an e-invoice taken from the
            // value.
            if (statusKSeF != 0)
            {
                return StatusInvoiceKind.EinvoiceFromValue;
            }

            if (statusKSeF == 0 && eInvoice != true)
            {
                return StatusInvoiceKind.Normaly;
            }

            // Nie obsłużono żadnego scenariusza z powyższych - sytuacja nie powinna mieć nigdy miejsca 
            return StatusInvoiceKind.NoInvoice;
        }
    }
}
