/*
 * Spells a money amount out in words: in Polish with złoty and grosze, in Polish with a currency
 * sign the caller gives, and in English with a currency sign the caller gives. Each decimal
 * overload formats its value with the pl-PL culture as a two-decimal string and passes it to the
 * matching string overload, which does all of the work. A string overload strips signs and spaces,
 * left-pads the amount to a fixed twelve-character layout, and reads it three digits at a time for
 * the millions, thousands and units groups. Each word is appended with a leading space, and the
 * noun for millions and thousands is chosen from that group's digits. The fraction digits are
 * never spelled out, only printed as a '/100' figure, and any exception inside a string overload
 * ends in a fixed zero phrase.
 */
using PrilaDex.WebAPI.Base.Interfaces;
using System;
using System.Globalization;

namespace PrilaDex.WebAPI.Base.Helpers
{
    /// <summary>
    /// <para>
    /// Helper used to format numeric values to words in selected languages.
    /// </para>
    /// </summary>
    public class MoneyHelper : IMoneyHelper
    {
        /// <summary>
        /// <para>
        /// Format a decimal amount value to words in Polish.
        /// </para>
        /// </summary>
        /// <param name="val"><para>Number to convert to words.</para></param>
        /// <returns><para>Number converted to words in Polish.</para></returns>
        public string AmountToWords(
            string val
        )
        {
            // Every exception raised inside is caught and answered with the fixed zero text, so a
            // caller never gets an error from this method. Examples are a null val, where the
            // first Replace throws, or a value like ',' whose final two-character slice falls
            // outside the string.
            try
            {
                // text stays null until something is appended to it. For an amount whose integer
                // part is zero nothing is appended, and the null check near the end relies on that
                // to write 'zero'. Every append starts with a space, so a finished result also
                // starts with one.
                string text = null;
                // Built as left zero padding followed by val, giving a fixed layout for up to nine
                // integer digits. Indexes 0-2 hold the millions group (hundreds, tens, units), 3-5
                // the thousands group, 6-8 the units group, 9 the comma and 10-11 the two fraction
                // digits.
                string stringVal = null;
                // This is the noun written after the millions group. It starts as the genitive
                // plural form and is switched below only for a lone 1, or for units 2 to 4 outside
                // the teens.
                string fraction = "milionów";
                // Removing the minus sign means a negative amount is spelled as its absolute
                // value. Removing ordinary and non-breaking spaces drops the group separators
                // found in pl-PL formatted or typed amounts, so '-1 234,50' becomes '1234,50'.
                val = val.Replace("-", "").Replace(" ", "").Replace("\u00A0", "");
                // An amount without a comma is treated as a whole number, so '1500' becomes
                // '1500,00'. Only a comma is read as the decimal separator, and the layout below
                // assumes exactly two digits after it.
                if (!val.Contains(","))
                {
                    val += ",00";
                }

                // Padding happens only when val is shorter than twelve characters. An amount with
                // ten or more integer digits is used as it is, and the fixed indexes then no
                // longer match the millions, thousands and units groups.
                if (val.Length < 12)
                {
                    // The bound 12 - val.Length is recomputed on each pass, but val does not
                    // change inside the loop, so exactly that many zeros are added. For example,
                    // '1234,56' has 7 characters and gets five zeros.
                    for (int i = 0; i < 12 - val.Length; i++)
                    {
                        stringVal += "0";
                    }
                }

                // Example: '1234,56' becomes '000001234,56'. The millions group is then '000',
                // thousands '001', units '234' and the fraction '56'.
                stringVal += val;

                // This is the hundreds digit of the millions group. A zero digit matches no branch
                // and adds nothing, which holds for every digit block below.
                if (stringVal.Substring(0, 1) == "1")
                {
                    text += " sto";
                }
                else if (stringVal.Substring(0, 1) == "2")
                {
                    text += " dwieście";
                }
                else if (stringVal.Substring(0, 1) == "3")
                {
                    text += " trzysta";
                }
                else if (stringVal.Substring(0, 1) == "4")
                {
                    text += " czterysta";
                }
                else if (stringVal.Substring(0, 1) == "5")
                {
                    text += " pięćset";
                }
                else if (stringVal.Substring(0, 1) == "6")
                {
                    text += " sześćset";
                }
                else if (stringVal.Substring(0, 1) == "7")
                {
                    text += " siedemset";
                }
                else if (stringVal.Substring(0, 1) == "8")
                {
                    text += " osiemset";
                }
                else if (stringVal.Substring(0, 1) == "9")
                {
                    text += " dziewięćset";
                }
                // Handles tens digits 2 to 9 of the millions group. A tens digit of 1 gets no word
                // here, because 10 to 19 are single words written together with the units in the
                // next block.
                if (stringVal.Substring(1, 1) == "2")
                {
                    text += " dwadzieścia";
                }
                else if (stringVal.Substring(1, 1) == "3")
                {
                    text += " trzydzieści";
                }
                else if (stringVal.Substring(1, 1) == "4")
                {
                    text += " czterdzieści";
                }
                else if (stringVal.Substring(1, 1) == "5")
                {
                    text += " pięćdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "6")
                {
                    text += " sześćdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "7")
                {
                    text += " siedemdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "8")
                {
                    text += " osiemdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "9")
                {
                    text += " dziewięćdziesiąt";
                }

                // Reads the tens and units digits as a pair. A pair from 10 to 19 is written as
                // one word, and the else-if chain then skips the units digit. Any other pair falls
                // through to the units digit alone, so '25' adds 'pięć' after the 'dwadzieścia'
                // written above.
                if (stringVal.Substring(1, 2) == "10")
                {
                    text += " dziesięć";
                }
                else if (stringVal.Substring(1, 2) == "11")
                {
                    text += " jedenaście";
                }
                else if (stringVal.Substring(1, 2) == "12")
                {
                    text += " dwanaście";
                }
                else if (stringVal.Substring(1, 2) == "13")
                {
                    text += " trzynaście";
                }
                else if (stringVal.Substring(1, 2) == "14")
                {
                    text += " czternaście";
                }
                else if (stringVal.Substring(1, 2) == "15")
                {
                    text += " piętnaście";
                }
                else if (stringVal.Substring(1, 2) == "16")
                {
                    text += " szesnaście";
                }
                else if (stringVal.Substring(1, 2) == "17")
                {
                    text += " siedemnaście";
                }
                else if (stringVal.Substring(1, 2) == "18")
                {
                    text += " osiemnaście";
                }
                else if (stringVal.Substring(1, 2) == "19")
                {
                    text += " dziewiętnaście";
                }
                else if (stringVal.Substring(2, 1) == "1")
                {
                    // 'milion' is chosen only when the whole millions group reads as just one,
                    // that is when text is exactly ' jeden'. For 21 or 101 million the text
                    // already holds other words, so the default 'milionów' stays.
                    text += " jeden";
                    if (text == " jeden")
                    {
                        fraction = "milion";
                    }
                }
                else if (stringVal.Substring(2, 1) == "2")
                {
                    text += " dwa";
                    // Units 2 to 4 take 'miliony' whatever words come before them, so 22 million
                    // reads 'dwadzieścia dwa miliony'. Teens never reach this branch, so 12
                    // million keeps 'milionów'.
                    fraction = "miliony";
                }
                else if (stringVal.Substring(2, 1) == "3")
                {
                    text += " trzy";
                    fraction = "miliony";
                }
                else if (stringVal.Substring(2, 1) == "4")
                {
                    text += " cztery";
                    fraction = "miliony";
                }
                else if (stringVal.Substring(2, 1) == "5")
                {
                    // Units 5 to 9, a teen or a zero units digit leave the noun at its default
                    // 'milionów'.
                    text += " pięć";
                }
                else if (stringVal.Substring(2, 1) == "6")
                {
                    text += " sześć";
                }
                else if (stringVal.Substring(2, 1) == "7")
                {
                    text += " siedem";
                }
                else if (stringVal.Substring(2, 1) == "8")
                {
                    text += " osiem";
                }
                else if (stringVal.Substring(2, 1) == "9")
                {
                    text += " dziewięć";
                }

                // val.Length > 9 means at least seven integer digits, since seven digits plus a
                // comma and two fraction digits make ten characters. So the millions noun is
                // written only for amounts of one million or more.
                if (val.Length > 9)
                {
                    text = text + " " + fraction;
                }

                // Resets the noun for the thousands group, which follows the same rules as the
                // millions group with 'tysięcy' as its default.
                fraction = "tysięcy";

                // The thousands group sits at indexes 3 to 5 and uses the same hundreds, tens,
                // teens and units words as the millions group.
                if (stringVal.Substring(3, 1) == "1")
                {
                    text += " sto";
                }
                else if (stringVal.Substring(3, 1) == "2")
                {
                    text += " dwieście";
                }
                else if (stringVal.Substring(3, 1) == "3")
                {
                    text += " trzysta";
                }
                else if (stringVal.Substring(3, 1) == "4")
                {
                    text += " czterysta";
                }
                else if (stringVal.Substring(3, 1) == "5")
                {
                    text += " pięćset";
                }
                else if (stringVal.Substring(3, 1) == "6")
                {
                    text += " sześćset";
                }
                else if (stringVal.Substring(3, 1) == "7")
                {
                    text += " siedemset";
                }
                else if (stringVal.Substring(3, 1) == "8")
                {
                    text += " osiemset";
                }
                else if (stringVal.Substring(3, 1) == "9")
                {
                    text += " dziewięćset";
                }

                if (stringVal.Substring(4, 1) == "2")
                {
                    text += " dwadzieścia";
                }
                else if (stringVal.Substring(4, 1) == "3")
                {
                    text += " trzydzieści";
                }
                else if (stringVal.Substring(4, 1) == "4")
                {
                    text += " czterdzieści";
                }
                else if (stringVal.Substring(4, 1) == "5")
                {
                    text += " pięćdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "6")
                {
                    text += " sześćdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "7")
                {
                    text += " siedemdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "8")
                {
                    text += " osiemdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "9")
                {
                    text += " dziewięćdziesiąt";
                }

                // Example: 15 000,00 pads to '000015000,00'. Indexes 4-5 read '15', so
                // 'piętnaście' is added, the units digit is skipped and the noun stays 'tysięcy'.
                if (stringVal.Substring(4, 2) == "10")
                {
                    text += " dziesięć";
                }
                else if (stringVal.Substring(4, 2) == "11")
                {
                    text += " jedenaście";
                }
                else if (stringVal.Substring(4, 2) == "12")
                {
                    text += " dwanaście";
                }
                else if (stringVal.Substring(4, 2) == "13")
                {
                    text += " trzynaście";
                }
                else if (stringVal.Substring(4, 2) == "14")
                {
                    text += " czternaście";
                }
                else if (stringVal.Substring(4, 2) == "15")
                {
                    text += " piętnaście";
                }
                else if (stringVal.Substring(4, 2) == "16")
                {
                    text += " szesnaście";
                }
                else if (stringVal.Substring(4, 2) == "17")
                {
                    text += " siedemnaście";
                }
                else if (stringVal.Substring(4, 2) == "18")
                {
                    text += " osiemnaście";
                }
                else if (stringVal.Substring(4, 2) == "19")
                {
                    text += " dziewiętnaście";
                }
                else if (stringVal.Substring(5, 1) == "1")
                {
                    text += " jeden";
                    // Unlike the millions test, which compares the text built so far, this test
                    // checks the group's own digits. Only 001 gives 'tysiąc', which stays correct
                    // when millions words come first. For example, 1 001 000 gives 'jeden milion
                    // jeden tysiąc', while 21 000 keeps 'tysięcy'.
                    if (stringVal.Substring(3, 3) == "001")
                    {
                        fraction = "tysiąc";
                    }
                }
                else if (stringVal.Substring(5, 1) == "2")
                {
                    text += " dwa";
                    // Units 2 to 4 outside the teens take 'tysiące', so 34 000 reads 'trzydzieści
                    // cztery tysiące'.
                    fraction = "tysiące";
                }
                else if (stringVal.Substring(5, 1) == "3")
                {
                    text += " trzy";
                    fraction = "tysiące";
                }
                else if (stringVal.Substring(5, 1) == "4")
                {
                    text += " cztery";
                    fraction = "tysiące";
                }
                else if (stringVal.Substring(5, 1) == "5")
                {
                    text += " pięć";
                }
                else if (stringVal.Substring(5, 1) == "6")
                {
                    text += " sześć";
                }
                else if (stringVal.Substring(5, 1) == "7")
                {
                    text += " siedem";
                }
                else if (stringVal.Substring(5, 1) == "8")
                {
                    text += " osiem";
                }
                else if (stringVal.Substring(5, 1) == "9")
                {
                    text += " dziewięć";
                }

                // The thousands noun needs at least four integer digits and a thousands group
                // other than 000. So 2 000 500 (padded to '002000500,00') reads 'dwa miliony
                // pięćset', with no 'tysięcy' between the two parts.
                if (val.Length > 6 && stringVal.Substring(3, 3) != "000")
                {
                    text = text + " " + fraction;
                }

                // The units group at indexes 6 to 8 has no noun after it. The currency is appended
                // directly once the group is spelled.
                if (stringVal.Substring(6, 1) == "1")
                {
                    text += " sto";
                }
                else if (stringVal.Substring(6, 1) == "2")
                {
                    text += " dwieście";
                }
                else if (stringVal.Substring(6, 1) == "3")
                {
                    text += " trzysta";
                }
                else if (stringVal.Substring(6, 1) == "4")
                {
                    text += " czterysta";
                }
                else if (stringVal.Substring(6, 1) == "5")
                {
                    text += " pięćset";
                }
                else if (stringVal.Substring(6, 1) == "6")
                {
                    text += " sześćset";
                }
                else if (stringVal.Substring(6, 1) == "7")
                {
                    text += " siedemset";
                }
                else if (stringVal.Substring(6, 1) == "8")
                {
                    text += " osiemset";
                }
                else if (stringVal.Substring(6, 1) == "9")
                {
                    text += " dziewięćset";
                }

                if (stringVal.Substring(7, 1) == "2")
                {
                    text += " dwadzieścia";
                }
                else if (stringVal.Substring(7, 1) == "3")
                {
                    text += " trzydzieści";
                }
                else if (stringVal.Substring(7, 1) == "4")
                {
                    text += " czterdzieści";
                }
                else if (stringVal.Substring(7, 1) == "5")
                {
                    text += " pięćdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "6")
                {
                    text += " sześćdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "7")
                {
                    text += " siedemdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "8")
                {
                    text += " osiemdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "9")
                {
                    text += " dziewięćdziesiąt";
                }

                // As in the other groups, a pair from 10 to 19 is written as one word and the
                // units digit below is then skipped.
                if (stringVal.Substring(7, 2) == "10")
                {
                    text += " dziesięć";
                }
                else if (stringVal.Substring(7, 2) == "11")
                {
                    text += " jedenaście";
                }
                else if (stringVal.Substring(7, 2) == "12")
                {
                    text += " dwanaście";
                }
                else if (stringVal.Substring(7, 2) == "13")
                {
                    text += " trzynaście";
                }
                else if (stringVal.Substring(7, 2) == "14")
                {
                    text += " czternaście";
                }
                else if (stringVal.Substring(7, 2) == "15")
                {
                    text += " piętnaście";
                }
                else if (stringVal.Substring(7, 2) == "16")
                {
                    text += " szesnaście";
                }
                else if (stringVal.Substring(7, 2) == "17")
                {
                    text += " siedemnaście";
                }
                else if (stringVal.Substring(7, 2) == "18")
                {
                    text += " osiemnaście";
                }
                else if (stringVal.Substring(7, 2) == "19")
                {
                    text += " dziewiętnaście";
                }
                else if (stringVal.Substring(8, 1) == "1")
                {
                    text += " jeden";
                }
                else if (stringVal.Substring(8, 1) == "2")
                {
                    text += " dwa";
                }
                else if (stringVal.Substring(8, 1) == "3")
                {
                    text += " trzy";
                }
                else if (stringVal.Substring(8, 1) == "4")
                {
                    text += " cztery";
                }
                else if (stringVal.Substring(8, 1) == "5")
                {
                    text += " pięć";
                }
                else if (stringVal.Substring(8, 1) == "6")
                {
                    text += " sześć";
                }
                else if (stringVal.Substring(8, 1) == "7")
                {
                    text += " siedem";
                }
                else if (stringVal.Substring(8, 1) == "8")
                {
                    text += " osiem";
                }
                else if (stringVal.Substring(8, 1) == "9")
                {
                    text += " dziewięć";
                }

                // Only an amount with a zero integer part leaves text null. For example, '0,45'
                // pads to '000000000,45', no branch matches, and the words read ' zero'. Appending
                // to null keeps the same leading space as every other result.
                if (text == null)
                {
                    text += " zero";
                }

                // The last two characters of val are the fraction digits, copied as a figure. For
                // 1234,56 the result is ' jeden tysiąc dwieście trzydzieści cztery zł 56/100 gr',
                // including the leading space.
                text = text + " zł " + val.Substring(val.Length - 2) + "/100 gr";
                return text;
            }
            catch
            {
                // This fallback has no leading space, unlike the normal result.
                return "zero zł 00/100 gr";
            }
        }

        /// <summary>
        /// <para>
        /// Format a decimal amount value to words in Polish.
        /// </para>
        /// </summary>
        /// <param name="val"><para>Number to convert to words.</para></param>
        /// <param name="currency"><para>Sign of currency to be used after the amount.</para></param>
        /// <returns><para>Number converted to words in Polish.</para></returns>
        public string AmountToWords(
            string val,
            string currency
        )
        {
            // Uses the same steps and layout as the złoty overload. Only the ending differs: the
            // given currency replaces 'zł', no minor-unit word follows '/100', and the result ends
            // with a space.
            try
            {
                string text = null;
                string stringVal = null;
                string fraction = "milionów";
                // Normalisation works the same way. For example, '12 345,67' becomes '12345,67',
                // which has eight characters and is padded with four zeros to '000012345,67'.
                val = val.Replace("-", "").Replace(" ", "").Replace("\u00A0", "");
                if (!val.Contains(","))
                {
                    val += ",00";
                }

                if (val.Length < 12)
                {
                    for (int i = 0; i < 12 - val.Length; i++)
                    {
                        stringVal += "0";
                    }
                }

                stringVal += val;

                // Example: 345 000 000,00 is exactly twelve characters, so it gets no padding, and
                // this hundreds digit adds 'trzysta'.
                if (stringVal.Substring(0, 1) == "1")
                {
                    text += " sto";
                }
                else if (stringVal.Substring(0, 1) == "2")
                {
                    text += " dwieście";
                }
                else if (stringVal.Substring(0, 1) == "3")
                {
                    text += " trzysta";
                }
                else if (stringVal.Substring(0, 1) == "4")
                {
                    text += " czterysta";
                }
                else if (stringVal.Substring(0, 1) == "5")
                {
                    text += " pięćset";
                }
                else if (stringVal.Substring(0, 1) == "6")
                {
                    text += " sześćset";
                }
                else if (stringVal.Substring(0, 1) == "7")
                {
                    text += " siedemset";
                }
                else if (stringVal.Substring(0, 1) == "8")
                {
                    text += " osiemset";
                }
                else if (stringVal.Substring(0, 1) == "9")
                {
                    text += " dziewięćset";
                }
                if (stringVal.Substring(1, 1) == "2")
                {
                    text += " dwadzieścia";
                }
                else if (stringVal.Substring(1, 1) == "3")
                {
                    text += " trzydzieści";
                }
                else if (stringVal.Substring(1, 1) == "4")
                {
                    text += " czterdzieści";
                }
                else if (stringVal.Substring(1, 1) == "5")
                {
                    text += " pięćdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "6")
                {
                    text += " sześćdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "7")
                {
                    text += " siedemdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "8")
                {
                    text += " osiemdziesiąt";
                }
                else if (stringVal.Substring(1, 1) == "9")
                {
                    text += " dziewięćdziesiąt";
                }

                // For 13 000 000,00, padded to '013000000,00', indexes 1-2 read '13'. So
                // 'trzynaście' is written here, the units digit is skipped and the noun stays
                // 'milionów'.
                if (stringVal.Substring(1, 2) == "10")
                {
                    text += " dziesięć";
                }
                else if (stringVal.Substring(1, 2) == "11")
                {
                    text += " jedenaście";
                }
                else if (stringVal.Substring(1, 2) == "12")
                {
                    text += " dwanaście";
                }
                else if (stringVal.Substring(1, 2) == "13")
                {
                    text += " trzynaście";
                }
                else if (stringVal.Substring(1, 2) == "14")
                {
                    text += " czternaście";
                }
                else if (stringVal.Substring(1, 2) == "15")
                {
                    text += " piętnaście";
                }
                else if (stringVal.Substring(1, 2) == "16")
                {
                    text += " szesnaście";
                }
                else if (stringVal.Substring(1, 2) == "17")
                {
                    text += " siedemnaście";
                }
                else if (stringVal.Substring(1, 2) == "18")
                {
                    text += " osiemnaście";
                }
                else if (stringVal.Substring(1, 2) == "19")
                {
                    text += " dziewiętnaście";
                }
                else if (stringVal.Substring(2, 1) == "1")
                {
                    text += " jeden";
                    // The comparison is against the whole accumulated text, so 'milion' is used
                    // only when nothing was written before this 'jeden'.
                    if (text == " jeden")
                    {
                        fraction = "milion";
                    }
                }
                else if (stringVal.Substring(2, 1) == "2")
                {
                    text += " dwa";
                    // Units 2 to 4 switch to 'miliony' even after a tens word, as in 'trzydzieści
                    // trzy miliony'.
                    fraction = "miliony";
                }
                else if (stringVal.Substring(2, 1) == "3")
                {
                    text += " trzy";
                    fraction = "miliony";
                }
                else if (stringVal.Substring(2, 1) == "4")
                {
                    text += " cztery";
                    fraction = "miliony";
                }
                else if (stringVal.Substring(2, 1) == "5")
                {
                    text += " pięć";
                }
                else if (stringVal.Substring(2, 1) == "6")
                {
                    text += " sześć";
                }
                else if (stringVal.Substring(2, 1) == "7")
                {
                    text += " siedem";
                }
                else if (stringVal.Substring(2, 1) == "8")
                {
                    text += " osiem";
                }
                else if (stringVal.Substring(2, 1) == "9")
                {
                    text += " dziewięć";
                }

                // With 345 000 000,00 the text at this point is ' trzysta czterdzieści pięć
                // milionów', because a units digit of 5 keeps the default noun.
                if (val.Length > 9)
                {
                    text = text + " " + fraction;
                }

                // From here the thousands group is read with 'tysięcy' as its default noun.
                fraction = "tysięcy";

                if (stringVal.Substring(3, 1) == "1")
                {
                    text += " sto";
                }
                else if (stringVal.Substring(3, 1) == "2")
                {
                    text += " dwieście";
                }
                else if (stringVal.Substring(3, 1) == "3")
                {
                    text += " trzysta";
                }
                else if (stringVal.Substring(3, 1) == "4")
                {
                    text += " czterysta";
                }
                else if (stringVal.Substring(3, 1) == "5")
                {
                    text += " pięćset";
                }
                else if (stringVal.Substring(3, 1) == "6")
                {
                    text += " sześćset";
                }
                else if (stringVal.Substring(3, 1) == "7")
                {
                    text += " siedemset";
                }
                else if (stringVal.Substring(3, 1) == "8")
                {
                    text += " osiemset";
                }
                else if (stringVal.Substring(3, 1) == "9")
                {
                    text += " dziewięćset";
                }

                if (stringVal.Substring(4, 1) == "2")
                {
                    text += " dwadzieścia";
                }
                else if (stringVal.Substring(4, 1) == "3")
                {
                    text += " trzydzieści";
                }
                else if (stringVal.Substring(4, 1) == "4")
                {
                    text += " czterdzieści";
                }
                else if (stringVal.Substring(4, 1) == "5")
                {
                    text += " pięćdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "6")
                {
                    text += " sześćdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "7")
                {
                    text += " siedemdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "8")
                {
                    text += " osiemdziesiąt";
                }
                else if (stringVal.Substring(4, 1) == "9")
                {
                    text += " dziewięćdziesiąt";
                }

                // For '000012345,67', indexes 4-5 read '12', so 'dwanaście' is added and the
                // thousands noun stays 'tysięcy'.
                if (stringVal.Substring(4, 2) == "10")
                {
                    text += " dziesięć";
                }
                else if (stringVal.Substring(4, 2) == "11")
                {
                    text += " jedenaście";
                }
                else if (stringVal.Substring(4, 2) == "12")
                {
                    text += " dwanaście";
                }
                else if (stringVal.Substring(4, 2) == "13")
                {
                    text += " trzynaście";
                }
                else if (stringVal.Substring(4, 2) == "14")
                {
                    text += " czternaście";
                }
                else if (stringVal.Substring(4, 2) == "15")
                {
                    text += " piętnaście";
                }
                else if (stringVal.Substring(4, 2) == "16")
                {
                    text += " szesnaście";
                }
                else if (stringVal.Substring(4, 2) == "17")
                {
                    text += " siedemnaście";
                }
                else if (stringVal.Substring(4, 2) == "18")
                {
                    text += " osiemnaście";
                }
                else if (stringVal.Substring(4, 2) == "19")
                {
                    text += " dziewiętnaście";
                }
                else if (stringVal.Substring(5, 1) == "1")
                {
                    text += " jeden";
                    // Only a thousands group of exactly 001 gets the singular 'tysiąc'.
                    if (stringVal.Substring(3, 3) == "001")
                    {
                        fraction = "tysiąc";
                    }
                }
                else if (stringVal.Substring(5, 1) == "2")
                {
                    text += " dwa";
                    fraction = "tysiące";
                }
                else if (stringVal.Substring(5, 1) == "3")
                {
                    text += " trzy";
                    fraction = "tysiące";
                }
                else if (stringVal.Substring(5, 1) == "4")
                {
                    text += " cztery";
                    fraction = "tysiące";
                }
                else if (stringVal.Substring(5, 1) == "5")
                {
                    text += " pięć";
                }
                else if (stringVal.Substring(5, 1) == "6")
                {
                    text += " sześć";
                }
                else if (stringVal.Substring(5, 1) == "7")
                {
                    text += " siedem";
                }
                else if (stringVal.Substring(5, 1) == "8")
                {
                    text += " osiem";
                }
                else if (stringVal.Substring(5, 1) == "9")
                {
                    text += " dziewięć";
                }

                // For '000012345,67' the group '012' is not 000 and the amount has more than six
                // characters, so ' dwanaście tysięcy' is written.
                if (val.Length > 6 && stringVal.Substring(3, 3) != "000")
                {
                    text = text + " " + fraction;
                }

                // The units group at indexes 6 to 8 gets no noun; the currency follows it.
                if (stringVal.Substring(6, 1) == "1")
                {
                    text += " sto";
                }
                else if (stringVal.Substring(6, 1) == "2")
                {
                    text += " dwieście";
                }
                else if (stringVal.Substring(6, 1) == "3")
                {
                    text += " trzysta";
                }
                else if (stringVal.Substring(6, 1) == "4")
                {
                    text += " czterysta";
                }
                else if (stringVal.Substring(6, 1) == "5")
                {
                    text += " pięćset";
                }
                else if (stringVal.Substring(6, 1) == "6")
                {
                    text += " sześćset";
                }
                else if (stringVal.Substring(6, 1) == "7")
                {
                    text += " siedemset";
                }
                else if (stringVal.Substring(6, 1) == "8")
                {
                    text += " osiemset";
                }
                else if (stringVal.Substring(6, 1) == "9")
                {
                    text += " dziewięćset";
                }

                if (stringVal.Substring(7, 1) == "2")
                {
                    text += " dwadzieścia";
                }
                else if (stringVal.Substring(7, 1) == "3")
                {
                    text += " trzydzieści";
                }
                else if (stringVal.Substring(7, 1) == "4")
                {
                    text += " czterdzieści";
                }
                else if (stringVal.Substring(7, 1) == "5")
                {
                    text += " pięćdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "6")
                {
                    text += " sześćdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "7")
                {
                    text += " siedemdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "8")
                {
                    text += " osiemdziesiąt";
                }
                else if (stringVal.Substring(7, 1) == "9")
                {
                    text += " dziewięćdziesiąt";
                }

                // Example: for '000012345,67' the units pair '45' is not a teen, so the units
                // digit 5 adds 'pięć' after 'czterdzieści'.
                if (stringVal.Substring(7, 2) == "10")
                {
                    text += " dziesięć";
                }
                else if (stringVal.Substring(7, 2) == "11")
                {
                    text += " jedenaście";
                }
                else if (stringVal.Substring(7, 2) == "12")
                {
                    text += " dwanaście";
                }
                else if (stringVal.Substring(7, 2) == "13")
                {
                    text += " trzynaście";
                }
                else if (stringVal.Substring(7, 2) == "14")
                {
                    text += " czternaście";
                }
                else if (stringVal.Substring(7, 2) == "15")
                {
                    text += " piętnaście";
                }
                else if (stringVal.Substring(7, 2) == "16")
                {
                    text += " szesnaście";
                }
                else if (stringVal.Substring(7, 2) == "17")
                {
                    text += " siedemnaście";
                }
                else if (stringVal.Substring(7, 2) == "18")
                {
                    text += " osiemnaście";
                }
                else if (stringVal.Substring(7, 2) == "19")
                {
                    text += " dziewiętnaście";
                }
                else if (stringVal.Substring(8, 1) == "1")
                {
                    text += " jeden";
                }
                else if (stringVal.Substring(8, 1) == "2")
                {
                    text += " dwa";
                }
                else if (stringVal.Substring(8, 1) == "3")
                {
                    text += " trzy";
                }
                else if (stringVal.Substring(8, 1) == "4")
                {
                    text += " cztery";
                }
                else if (stringVal.Substring(8, 1) == "5")
                {
                    text += " pięć";
                }
                else if (stringVal.Substring(8, 1) == "6")
                {
                    text += " sześć";
                }
                else if (stringVal.Substring(8, 1) == "7")
                {
                    text += " siedem";
                }
                else if (stringVal.Substring(8, 1) == "8")
                {
                    text += " osiem";
                }
                else if (stringVal.Substring(8, 1) == "9")
                {
                    text += " dziewięć";
                }

                // A zero integer part leaves text null, so the amount reads ' zero' followed by
                // the currency.
                if (text == null)
                {
                    text += " zero";
                }

                // For 12 345,67 with 'EUR' the result is ' dwanaście tysięcy trzysta czterdzieści
                // pięć EUR 67/100 ', with a space at both ends. The currency is inserted exactly
                // as given.
                text = text + " " + currency + " " + val.Substring(val.Length - 2) + "/100 ";
                return text;
            }
            catch
            {
                // On any exception the fallback has no leading or trailing space, unlike the
                // normal result, and still uses the caller's currency.
                return string.Format(
                    "zero {0} 00/100",
                    currency
                );
            }
        }

        /// <summary>
        /// <para>
        /// Format a decimal amount value to words in English.
        /// </para>
        /// </summary>
        /// <param name="val"><para>Number to convert to words.</para></param>
        /// <param name="currency"><para>Sign of currency to be used after the amount.</para></param>
        /// <returns><para>Number converted to words in English.</para></returns>
        public string AmountToWordsEnglish(
            string val,
            string currency
        )
        {
            // Follows the Polish currency overload index by index, using English words. Tens and
            // units are written as separate words such as 'thirty four', with no 'and' and no
            // hyphens.
            try
            {
                string text = null;
                string stringVal = null;
                // This is the noun written after the millions group. It reads 'million' for every
                // count, since the English text uses no plural form here.
                string fraction = "million";
                // Input uses the Polish layout even here: a comma as the decimal separator and
                // spaces as group separators. That is the shape the decimal overload produces by
                // formatting with pl-PL.
                val = val.Replace("-", "").Replace(" ", "").Replace("\u00A0", "");
                if (!val.Contains(","))
                {
                    val += ",00";
                }

                if (val.Length < 12)
                {
                    for (int i = 0; i < 12 - val.Length; i++)
                    {
                        stringVal += "0";
                    }
                }

                stringVal += val;

                // Example: 7 250 000,00 pads to '007250000,00'. The hundreds-of-millions digit is
                // 0, so nothing is added here.
                if (stringVal.Substring(0, 1) == "1")
                {
                    text += " one hundred";
                }
                else if (stringVal.Substring(0, 1) == "2")
                {
                    text += " two hundred";
                }
                else if (stringVal.Substring(0, 1) == "3")
                {
                    text += " three hundred";
                }
                else if (stringVal.Substring(0, 1) == "4")
                {
                    text += " four hundred";
                }
                else if (stringVal.Substring(0, 1) == "5")
                {
                    text += " five hundred";
                }
                else if (stringVal.Substring(0, 1) == "6")
                {
                    text += " six hundred";
                }
                else if (stringVal.Substring(0, 1) == "7")
                {
                    text += " seven hundred";
                }
                else if (stringVal.Substring(0, 1) == "8")
                {
                    text += " eight hundred";
                }
                else if (stringVal.Substring(0, 1) == "9")
                {
                    text += " nine hundred";
                }
                if (stringVal.Substring(1, 1) == "2")
                {
                    text += " twenty";
                }
                else if (stringVal.Substring(1, 1) == "3")
                {
                    text += " thirty";
                }
                else if (stringVal.Substring(1, 1) == "4")
                {
                    text += " forty";
                }
                else if (stringVal.Substring(1, 1) == "5")
                {
                    text += " fifty";
                }
                else if (stringVal.Substring(1, 1) == "6")
                {
                    text += " sixty";
                }
                else if (stringVal.Substring(1, 1) == "7")
                {
                    text += " seventy";
                }
                else if (stringVal.Substring(1, 1) == "8")
                {
                    text += " eighty";
                }
                else if (stringVal.Substring(1, 1) == "9")
                {
                    text += " ninety";
                }

                // A pair from 10 to 19, such as '17', writes a single word like 'seventeen' and
                // skips the units digit.
                if (stringVal.Substring(1, 2) == "10")
                {
                    text += " ten";
                }
                else if (stringVal.Substring(1, 2) == "11")
                {
                    text += " eleven";
                }
                else if (stringVal.Substring(1, 2) == "12")
                {
                    text += " twelve";
                }
                else if (stringVal.Substring(1, 2) == "13")
                {
                    text += " thirteen";
                }
                else if (stringVal.Substring(1, 2) == "14")
                {
                    text += " fourteen";
                }
                else if (stringVal.Substring(1, 2) == "15")
                {
                    text += " fifteen";
                }
                else if (stringVal.Substring(1, 2) == "16")
                {
                    text += " sixteen";
                }
                else if (stringVal.Substring(1, 2) == "17")
                {
                    text += " seventeen";
                }
                else if (stringVal.Substring(1, 2) == "18")
                {
                    text += " eighteen";
                }
                else if (stringVal.Substring(1, 2) == "19")
                {
                    text += " nineteen";
                }
                else if (stringVal.Substring(2, 1) == "1")
                {
                    text += " one";
                    if (text == " one")
                    {
                        fraction = "million";
                    }
                }
                else if (stringVal.Substring(2, 1) == "2")
                {
                    text += " two";
                    fraction = "million";
                }
                else if (stringVal.Substring(2, 1) == "3")
                {
                    text += " three";
                    fraction = "million";
                }
                else if (stringVal.Substring(2, 1) == "4")
                {
                    text += " four";
                    fraction = "million";
                }
                else if (stringVal.Substring(2, 1) == "5")
                {
                    text += " five";
                }
                else if (stringVal.Substring(2, 1) == "6")
                {
                    text += " six";
                }
                else if (stringVal.Substring(2, 1) == "7")
                {
                    text += " seven";
                }
                else if (stringVal.Substring(2, 1) == "8")
                {
                    text += " eight";
                }
                else if (stringVal.Substring(2, 1) == "9")
                {
                    text += " nine";
                }

                // With seven or more integer digits the noun is appended, so 7 250 000,00 gives '
                // seven million' at this point.
                if (val.Length > 9)
                {
                    text = text + " " + fraction;
                }

                // This is the noun for the thousands group; it is the same word for every count.
                fraction = "thousand";

                if (stringVal.Substring(3, 1) == "1")
                {
                    text += " one hundred";
                }
                else if (stringVal.Substring(3, 1) == "2")
                {
                    text += " two hundred";
                }
                else if (stringVal.Substring(3, 1) == "3")
                {
                    text += " three hundred";
                }
                else if (stringVal.Substring(3, 1) == "4")
                {
                    text += " four hundred";
                }
                else if (stringVal.Substring(3, 1) == "5")
                {
                    text += " five hundred";
                }
                else if (stringVal.Substring(3, 1) == "6")
                {
                    text += " six hundred";
                }
                else if (stringVal.Substring(3, 1) == "7")
                {
                    text += " seven hundred";
                }
                else if (stringVal.Substring(3, 1) == "8")
                {
                    text += " eight hundred";
                }
                else if (stringVal.Substring(3, 1) == "9")
                {
                    text += " nine hundred";
                }

                if (stringVal.Substring(4, 1) == "2")
                {
                    text += " twenty";
                }
                else if (stringVal.Substring(4, 1) == "3")
                {
                    text += " thirty";
                }
                else if (stringVal.Substring(4, 1) == "4")
                {
                    text += " forty";
                }
                else if (stringVal.Substring(4, 1) == "5")
                {
                    text += " fifty";
                }
                else if (stringVal.Substring(4, 1) == "6")
                {
                    text += " sixty";
                }
                else if (stringVal.Substring(4, 1) == "7")
                {
                    text += " seventy";
                }
                else if (stringVal.Substring(4, 1) == "8")
                {
                    text += " eighty";
                }
                else if (stringVal.Substring(4, 1) == "9")
                {
                    text += " ninety";
                }

                // Teens in the thousands group work the same way: '15' at indexes 4-5 writes
                // 'fifteen' and skips the units digit.
                if (stringVal.Substring(4, 2) == "10")
                {
                    text += " ten";
                }
                else if (stringVal.Substring(4, 2) == "11")
                {
                    text += " eleven";
                }
                else if (stringVal.Substring(4, 2) == "12")
                {
                    text += " twelve";
                }
                else if (stringVal.Substring(4, 2) == "13")
                {
                    text += " thirteen";
                }
                else if (stringVal.Substring(4, 2) == "14")
                {
                    text += " fourteen";
                }
                else if (stringVal.Substring(4, 2) == "15")
                {
                    text += " fifteen";
                }
                else if (stringVal.Substring(4, 2) == "16")
                {
                    text += " sixteen";
                }
                else if (stringVal.Substring(4, 2) == "17")
                {
                    text += " seventeen";
                }
                else if (stringVal.Substring(4, 2) == "18")
                {
                    text += " eighteen";
                }
                else if (stringVal.Substring(4, 2) == "19")
                {
                    text += " nineteen";
                }
                else if (stringVal.Substring(5, 1) == "1")
                {
                    text += " one";
                    if (text == " one")
                    {
                        fraction = "thousand";
                    }
                }
                else if (stringVal.Substring(5, 1) == "2")
                {
                    text += " two";
                    fraction = "thousand";
                }
                else if (stringVal.Substring(5, 1) == "3")
                {
                    text += " three";
                    fraction = "thousand";
                }
                else if (stringVal.Substring(5, 1) == "4")
                {
                    text += " four";
                    fraction = "thousand";
                }
                else if (stringVal.Substring(5, 1) == "5")
                {
                    text += " five";
                }
                else if (stringVal.Substring(5, 1) == "6")
                {
                    text += " six";
                }
                else if (stringVal.Substring(5, 1) == "7")
                {
                    text += " seven";
                }
                else if (stringVal.Substring(5, 1) == "8")
                {
                    text += " eight";
                }
                else if (stringVal.Substring(5, 1) == "9")
                {
                    text += " nine";
                }

                // For 7 250 000,00 the thousands group '250' adds ' two hundred fifty thousand'. A
                // group of 000 adds no noun.
                if (val.Length > 6 && stringVal.Substring(3, 3) != "000")
                {
                    text = text + " " + fraction;
                }

                // The units group at indexes 6 to 8 has no noun after it.
                if (stringVal.Substring(6, 1) == "1")
                {
                    text += " one hundred";
                }
                else if (stringVal.Substring(6, 1) == "2")
                {
                    text += " two hundred";
                }
                else if (stringVal.Substring(6, 1) == "3")
                {
                    text += " three hundred";
                }
                else if (stringVal.Substring(6, 1) == "4")
                {
                    text += " four hundred";
                }
                else if (stringVal.Substring(6, 1) == "5")
                {
                    text += " five hundred";
                }
                else if (stringVal.Substring(6, 1) == "6")
                {
                    text += " six hundred";
                }
                else if (stringVal.Substring(6, 1) == "7")
                {
                    text += " seven hundred";
                }
                else if (stringVal.Substring(6, 1) == "8")
                {
                    text += " eight hundred";
                }
                else if (stringVal.Substring(6, 1) == "9")
                {
                    text += " nine hundred";
                }

                if (stringVal.Substring(7, 1) == "2")
                {
                    text += " twenty";
                }
                else if (stringVal.Substring(7, 1) == "3")
                {
                    text += " thirty";
                }
                else if (stringVal.Substring(7, 1) == "4")
                {
                    text += " forty";
                }
                else if (stringVal.Substring(7, 1) == "5")
                {
                    text += " fifty";
                }
                else if (stringVal.Substring(7, 1) == "6")
                {
                    text += " sixty";
                }
                else if (stringVal.Substring(7, 1) == "7")
                {
                    text += " seventy";
                }
                else if (stringVal.Substring(7, 1) == "8")
                {
                    text += " eighty";
                }
                else if (stringVal.Substring(7, 1) == "9")
                {
                    text += " ninety";
                }

                // A units pair from 10 to 19 is one word, so '13' gives 'thirteen' rather than
                // 'ten three'.
                if (stringVal.Substring(7, 2) == "10")
                {
                    text += " ten";
                }
                else if (stringVal.Substring(7, 2) == "11")
                {
                    text += " eleven";
                }
                else if (stringVal.Substring(7, 2) == "12")
                {
                    text += " twelve";
                }
                else if (stringVal.Substring(7, 2) == "13")
                {
                    text += " thirteen";
                }
                else if (stringVal.Substring(7, 2) == "14")
                {
                    text += " fourteen";
                }
                else if (stringVal.Substring(7, 2) == "15")
                {
                    text += " fifteen";
                }
                else if (stringVal.Substring(7, 2) == "16")
                {
                    text += " sixteen";
                }
                else if (stringVal.Substring(7, 2) == "17")
                {
                    text += " seventeen";
                }
                else if (stringVal.Substring(7, 2) == "18")
                {
                    text += " eighteen";
                }
                else if (stringVal.Substring(7, 2) == "19")
                {
                    text += " nineteen";
                }
                else if (stringVal.Substring(8, 1) == "1")
                {
                    text += " one";
                }
                else if (stringVal.Substring(8, 1) == "2")
                {
                    text += " two";
                }
                else if (stringVal.Substring(8, 1) == "3")
                {
                    text += " three";
                }
                else if (stringVal.Substring(8, 1) == "4")
                {
                    text += " four";
                }
                else if (stringVal.Substring(8, 1) == "5")
                {
                    text += " five";
                }
                else if (stringVal.Substring(8, 1) == "6")
                {
                    text += " six";
                }
                else if (stringVal.Substring(8, 1) == "7")
                {
                    text += " seven";
                }
                else if (stringVal.Substring(8, 1) == "8")
                {
                    text += " eight";
                }
                else if (stringVal.Substring(8, 1) == "9")
                {
                    text += " nine";
                }

                // A zero integer part leaves text null. For example, '0,99' with 'USD' gives '
                // zero USD 99/100 '.
                if (text == null)
                {
                    text += " zero";
                }

                // The fraction is printed as two digits with '/100' and never spelled out. The
                // currency argument is inserted as given, and no minor-unit word follows.
                text = text + " " + currency + " " + val.Substring(val.Length - 2) + "/100 ";
                return text;
            }
            catch
            {
                // Any exception, such as one from a null val, ends here with 'zero', the caller's
                // currency and '00/100'.
                return string.Format(
                    "zero {0} 00/100",
                    currency
                );
            }
        }

        /// <summary>
        /// <para>
        /// Format a decimal amount value to words in Polish.
        /// </para>
        /// </summary>
        /// <param name="val"><para>Number to convert to words.</para></param>
        /// <returns><para>Number converted to words in Polish.</para></returns>
        public string AmountToWords(
            decimal val
        )
        {
            // The pl-PL 'n2' format rounds to two decimals and writes a comma decimal separator
            // with the culture's group separators, which the string overload then strips. For
            // example, 1234.5m becomes '1 234,50' before parsing.
            return AmountToWords(val.ToString(
                "n2",
                CultureInfo.GetCultureInfo("pl-PL")
            ));
        }

        /// <summary>
        /// <para>
        /// Format a decimal amount value to words in Polish.
        /// </para>
        /// </summary>
        /// <param name="val"><para>Number to convert to words.</para></param>
        /// <param name="currency"><para>Sign of currency to be used after the amount.</para></param>
        /// <returns><para>Number converted to words in Polish.</para></returns>
        public string AmountToWords(
            decimal val,
            string currency
        )
        {
            // Uses the same pl-PL formatting as the overload above and passes the currency through
            // unchanged.
            return AmountToWords(val.ToString(
                "n2",
                CultureInfo.GetCultureInfo("pl-PL")
            ), currency);
        }

        /// <summary>
        /// <para>
        /// Format a decimal amount value to words in English.
        /// </para>
        /// </summary>
        /// <param name="val"><para>Number to convert to words.</para></param>
        /// <param name="currency"><para>Sign of currency to be used after the amount.</para></param>
        /// <returns><para>Number converted to words in English.</para></returns>
        public string AmountToWordsEnglish(
            decimal val,
            string currency
        )
        {
            // This formats with pl-PL, not an English culture, because the string overload reads
            // the comma as the decimal separator.
            return AmountToWordsEnglish(val.ToString(
                "n2",
                CultureInfo.GetCultureInfo("pl-PL")
            ), currency);
        }
    }
}
