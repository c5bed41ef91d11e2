using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Wartość netto pozycji różna od wartości netto PLN.
    /// </summary>
    public class AspectValueNotEqualsException : Exception
    {
        public AspectValueNotEqualsException() : base("Podział ilościowy jest możliwy tylko dla pozycji, których wartość netto jest równa wartości netto PLN.") { }
    }
}
