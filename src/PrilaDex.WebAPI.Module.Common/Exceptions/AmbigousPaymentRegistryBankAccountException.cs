using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Numer rachunku wskazuje więcej niż jeden rejestr płatności.
    /// </summary>
    public class AmbigousPaymentRegistryBankAccountException : Exception
    {
        public AmbigousPaymentRegistryBankAccountException() : base("Podany numer rachunku bankowego jest przypisany do więcej niż jednego rejestru płatności.") { }
    }
}
