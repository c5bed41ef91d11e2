/*
 * Builds resource identifier strings by joining a module code, a functionality code and a fixed
 * suffix. Both methods reject null, empty or whitespace-only codes with ArgumentException, so
 * every returned id holds both codes and then its suffix.
 */
using System;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
    public static class ResourceIdGenerator
    {
        public static string ModuleResourceId(string moduleCode, string functionalityCode)
        {
            if (string.IsNullOrWhiteSpace(moduleCode))
            {
                throw new ArgumentException("moduleCode must be provided", nameof(moduleCode));
            }

            if (string.IsNullOrWhiteSpace(functionalityCode))
            {
                throw new ArgumentException("functionalityCode must be provided", nameof(functionalityCode));
            }

            // The codes are joined as given, with no separator or trimming. For example, "AB" and
            // "12" give "AB12WebApiLICENCE", the same as "A" and "B12".
            return $"{moduleCode}{functionalityCode}WebApiLICENCE";
        }

        public static string SessionResourceId(string moduleCode, string functionalityCode)
        {
            if (string.IsNullOrWhiteSpace(moduleCode))
            {
                throw new ArgumentException("moduleCode must be provided", nameof(moduleCode));
            }

            if (string.IsNullOrWhiteSpace(functionalityCode))
            {
                throw new ArgumentException("functionalityCode must be provided", nameof(functionalityCode));
            }

            // The input checks match ModuleResourceId, but the suffix differs, so a code pair's
            // session id never equals its module id.
            return $"{moduleCode}{functionalityCode}WebApiSESSION";
        }
    }
}
