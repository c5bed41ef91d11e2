/*
 * Parses a text list of JPK_V7 document attribute names into one combined flag value of that enum.
 */
using System;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// "SW,TP" → SW | TP; nazwy nieznane są pomijane; pusty tekst → null.
    /// </summary>
    public class JPK_V7DocumentAttributeMapper : IJPK_V7DocumentAttributeMapper
    {
        public enumJPK_V7DocumentAttribute? Map(string attributes)
        {
            if (string.IsNullOrWhiteSpace(attributes))
                return null;
            var result = enumJPK_V7DocumentAttribute.None;
            // Both comma and semicolon separate names, each trimmed and matched ignoring case;
            // Enum.TryParse also accepts digits, so a numeric entry adds the bits of that number.
            foreach (var name in attributes.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (Enum.TryParse(name.Trim(), true, out enumJPK_V7DocumentAttribute value))
                    result |= value;
            // Text holding no recognised name, such as "XX", returns None rather than null.
            return result;
        }
    }
}
