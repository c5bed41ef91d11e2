/*
 * Thrown when no aspect positions exist for an id; the message shows that id in brackets.
 */
using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Nie odnaleziono aspektów pozycji.
    /// </summary>
    public class AspectPositionNotFoundException : Exception
    {
        public AspectPositionNotFoundException(int id) : base($"Nie odnaleziono aspektów pozycji o id: [{id}].") { }
    }
}
