using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Wymiar nie jest wymiarem słownikowym.
    /// </summary>
    public class DimensionTypeMismatchException : Exception
    {
        public DimensionTypeMismatchException(string code) : base($"Wymiar o kodzie: [{code}] nie jest wymiarem słownikowym.") { }
    }
}
