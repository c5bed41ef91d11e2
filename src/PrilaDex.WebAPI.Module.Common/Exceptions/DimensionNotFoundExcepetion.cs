/*
 * Thrown when no dimension has the given code; the message quotes that code.
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono wymiaru (klasyfikacji).
    /// </summary>
    public class DimensionNotFoundExcepetion : Exception
    {
        public DimensionNotFoundExcepetion(string code) : base($"Nie odnaleziono wymiaru o kodzie: [{code}].") { }
    }
}
