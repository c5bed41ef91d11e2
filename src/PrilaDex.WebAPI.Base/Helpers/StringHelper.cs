/*
 * Turns null or empty strings into an empty string and returns any other string unchanged.
 */
using PrilaDex.WebAPI.Base.Interfaces;
using System;

namespace PrilaDex.WebAPI.Base.Helpers
{
    public class StringHelper : IStringHelper
    {
        public string SafeNull(string txt)
        {
            if (String.IsNullOrEmpty(txt))
            {
                return "";
            }

            return txt;
        }
    }
}
