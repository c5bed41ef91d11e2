/*
 * Tests or lists which declared members of enum T are set in a value, using Enum.HasFlag. A T that
 * is a struct but not an enum raises InvalidOperationException.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Base.ExtensionMethods
{
    public sealed class Enum<T> where T : struct
    {
        public static bool ContainsFlags(T value)
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new InvalidOperationException(
                    $"Typ {type} nie jest typu wyliczeniowego.");
            }
            var val = value as Enum;
            
            // A value outside the int range makes Convert.ToInt32 throw OverflowException.
            var intVal = Convert.ToInt32(value);

            if (intVal < 0)
            {
                return false;
            }

            foreach (Enum en in Enum.GetValues(type))
            {
                // HasFlag against a zero member is true for any value, so zero members count only
                // when the value itself is 0.
                if (Convert.ToInt32(en) == 0 && intVal != 0)
                    continue;
                
                if(val.HasFlag(en))
                    return true;
            }

            return false;
        }

        public static IEnumerable<Enum> GetFlags(T value)
        {
            // Because this method is an iterator, the check and its exception run only when
            // enumeration starts, not at the call.
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new InvalidOperationException(
                    $"Typ {type} nie jest typu wyliczeniowego.");
            }
            
            var _value = value as Enum;
            
            foreach (var en in Enum.GetValues(_value.GetType()).Cast<Enum>())
            {
                if (_value.HasFlag(en))
                    yield return en;
            }
        }
    }
}
