// Stand-in for Lorvomex Common (ERP platform): Lorvomex.Common.Defs.SCTParamsValidator.
using System;

namespace Lorvomex.Common.Defs
{
    public static class SCTParamsValidator
    {
        public static CResult Validate(string methodName, params CParamValidator[] validators)
        {
            var result = new CResult();
            foreach (var validator in validators ?? new CParamValidator[0])
            {
                if (!validator.Valid)
                    result.Add(new ArgumentException($"{methodName}: nieprawidłowa wartość parametru '{validator.Name}'.", validator.Name));
            }
            return result;
        }
    }
}
