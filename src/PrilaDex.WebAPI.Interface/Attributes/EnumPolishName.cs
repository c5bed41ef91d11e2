/*
 * Attribute for enum fields only; it passes its text to DescriptionAttribute, so anything reading
 * Description gets it.
 */
using System;
using System.ComponentModel;

namespace PrilaDex.WebAPI.Interface.Attributes
{
    /// <summary>
    /// Polska nazwa wartości wyliczenia
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumPolishName : DescriptionAttribute
    {
        public EnumPolishName(string description) : base(description)
        {
        }
    }
}
