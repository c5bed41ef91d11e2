/*
 * Checks the amount-in-words helper for Polish and English: the whole part is spelled out and the
 * fraction is kept as two digits over 100. The Polish cases cover the three noun forms for
 * thousands and millions. For example, 1000 gives tysiąc, 2345 gives tysiące, and 15000 and
 * 5121000 give tysięcy.
 */
using PrilaDex.WebAPI.Base.Helpers;
using PrilaDex.WebAPI.Base.Interfaces;
using Xunit;

namespace PrilaDex.WebAPI.Base.Tests
{
    // Kwota słownie na wydrukach (RepX AmountToWords, raporty sprzedaży)
    public class MoneyHelperTests
    {
        private readonly IMoneyHelper _moneyHelper = new MoneyHelper();

        /// <summary>
        /// A zero thousands group, as in 2000013, is left out entirely rather than spelled as zero,
        /// while an amount below one still starts with zero.
        /// </summary>
        [Theory]
        [InlineData("0.45", "zero zł 45/100 gr")]
        [InlineData("7", "siedem zł 00/100 gr")]
        [InlineData("15.50", "piętnaście zł 50/100 gr")]
        [InlineData("121", "sto dwadzieścia jeden zł 00/100 gr")]
        [InlineData("1000", "jeden tysiąc zł 00/100 gr")]
        [InlineData("2345.01", "dwa tysiące trzysta czterdzieści pięć zł 01/100 gr")]
        [InlineData("15000", "piętnaście tysięcy zł 00/100 gr")]
        [InlineData("1001000", "jeden milion jeden tysiąc zł 00/100 gr")]
        [InlineData("2000013", "dwa miliony trzynaście zł 00/100 gr")]
        [InlineData("5121000", "pięć milionów sto dwadzieścia jeden tysięcy zł 00/100 gr")]
        public void AmountToWords_Polish(string amount, string expected)
        {
            // Amounts arrive as strings because decimal cannot be an attribute argument, and the
            // invariant parse keeps the dot as decimal separator.
            var result = _moneyHelper.AmountToWords(decimal.Parse(amount, System.Globalization.CultureInfo.InvariantCulture));

            Assert.Equal(expected, result.Trim());
        }

        [Fact]
        public void AmountToWords_PolishWithCurrency_NegativeAmountAsAbsolute()
        {
            // With a currency code, the code replaces zł, no gr suffix follows the fraction, and
            // the minus sign of the amount is dropped.
            Assert.Equal("sto dwanaście EUR 99/100", _moneyHelper.AmountToWords(-112.99m, "EUR").Trim());
        }

        [Theory]
        [InlineData("0.07", "zero EUR 07/100")]
        [InlineData("115.20", "one hundred fifteen EUR 20/100")]
        [InlineData("21", "twenty one EUR 00/100")]
        [InlineData("2000", "two thousand EUR 00/100")]
        [InlineData("3500000", "three million five hundred thousand EUR 00/100")]
        [InlineData("1001019", "one million one thousand nineteen EUR 00/100")]
        public void AmountToWords_English(string amount, string expected)
        {
            // The English wording uses no "and" and no hyphens, so 21 gives twenty one and 115
            // gives one hundred fifteen.
            var result = _moneyHelper.AmountToWordsEnglish(decimal.Parse(amount, System.Globalization.CultureInfo.InvariantCulture), "EUR");

            Assert.Equal(expected, result.Trim());
        }
    }
}
