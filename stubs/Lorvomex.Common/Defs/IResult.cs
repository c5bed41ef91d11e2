// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Defs.IResult.
using System;
using System.Collections.Generic;

namespace Lorvomex.Common.Defs
{
    public interface IResult
    {
        bool Success { get; }
        IReadOnlyList<Exception> Errors { get; }
    }
}
