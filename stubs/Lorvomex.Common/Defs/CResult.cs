// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Defs.CResult, a result that gathers errors.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvomex.Common.Defs
{
    public class CResult : IResult
    {
        private readonly List<Exception> _errors = new List<Exception>();

        public bool Success => _errors.Count == 0;

        public IReadOnlyList<Exception> Errors => _errors;

        public string Message => string.Join(Environment.NewLine, _errors.Select(e => e.Message));

        public void Add(Exception exception)
        {
            if (exception != null)
                _errors.Add(exception);
        }

        /// <summary>Przejmuje błędy z innego wyniku.</summary>
        public bool Check(IResult result)
        {
            if (result?.Errors != null)
                _errors.AddRange(result.Errors);
            return result?.Success ?? true;
        }

        /// <summary>Przejmuje błędy z innego wyniku i przerywa działanie, gdy wynik jest błędny.</summary>
        public void CheckAndVerify(IResult result)
        {
            if (!Check(result))
                throw new InvalidOperationException(string.Join(Environment.NewLine, result.Errors.Select(e => e.Message)));
        }

        public static CResult Ok() => new CResult();

        public static CResult Error(string message)
        {
            var result = new CResult();
            result.Add(new InvalidOperationException(message));
            return result;
        }
    }
}
