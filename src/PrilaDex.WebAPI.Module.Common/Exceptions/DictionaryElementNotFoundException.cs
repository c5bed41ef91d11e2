/*
 * Thrown when a dictionary value is missing from the dimension with the given code.
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono wartości słownikowej wymiaru.
    /// </summary>
    public class DictionaryElementNotFoundException : Exception
    {
        /// <summary>
        /// The constructor takes the code first, but the message shows the dictionary value first.
        /// </summary>
        public DictionaryElementNotFoundException(string code, string dictionaryValue) : base($"Nie odnaleziono wartości słownikowej [{dictionaryValue}] wymiaru o kodzie: [{code}].") { }
    }
}
