/*
 * Contract for spelling out an amount in words, in Polish by default or in English, optionally
 * with a currency.
 */
using System;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    public interface IMoneyHelper
    {
        string AmountToWords(decimal val);

        string AmountToWords(decimal val, string currency);

        string AmountToWordsEnglish(decimal val, string currency);

        /// <summary>
        /// String overloads need the amount written in pl-PL culture, for example 1234,56 rather
        /// than 1234.56.
        /// </summary>
        [Obsolete("The value sent must be in culture pl-PL otherwise it will be misread.")]
        string AmountToWords(string val, string currency);

        [Obsolete("The value sent must be in culture pl-PL otherwise it will be misread.")]
        string AmountToWordsEnglish(string val, string currency);

        [Obsolete("The value sent must be in culture pl-PL otherwise it will be misread.")]
        string AmountToWords(string val);
    }
}
