/*
 * Masks a guid for display by keeping only its first group and its last four characters.
 */
using System;
using System.ComponentModel;

namespace Lorvomex.WebApi.Domain.Extensions
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class GuidExtensions
    {
        public static string AnonymizeGuid(this Guid guid)
        {
            var parts = guid.ToString().Split('-');
            if (parts.Length != 5)
                return "****-****-****-****";

            var firstPart = parts[0];
            var lastPart = parts[4];
            // Default guid text has 8-4-4-4-12 hex groups, so the 8 leading and 4 trailing
            // characters stay visible.
            var lastPartVisible = lastPart.Length >= 4 ? lastPart.Substring(lastPart.Length - 4) : lastPart;

            return $"{firstPart}-****-****-****-{lastPartVisible}";
        }
    }
}
