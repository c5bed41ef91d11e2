/*
 * Polish error texts for document validation: one fixed message and two formatters that insert the
 * given values.
 */
namespace Lorvomex.WebApi.Domain
{
    public static class ErrorMessages
    {
        public const string ThirdpartyContractorNotSupportedError = "Typ dokumentu ma włączony trzeciego kontrahenta, który jest wspierany od api w wersji /v2026.1";

        /// <summary>
        /// Inserts the delivery sum, then the unit, then the difference. For (10, 2, "kg") the text
        /// shows [10], [kg] and [2] in that order, and decimals are formatted by the current
        /// culture.
        /// </summary>
        public static string InvalidDeliveriesQuantity(decimal deliverySumInPosition, decimal quantityDifference, string unitOfMeasure)
        {
            return $"Wartość pola nie może być różna, niż suma ilości we wskazanych dostawach. Suma ilości we wskazanych dostawach po przeliczeniu [{deliverySumInPosition}] na jednostkę miary [{unitOfMeasure}] nie jest równa wskazanej ilości na pozycji. Różnica wynosi: [{quantityDifference}].";
        }

        public static string ThirdpartyContractorDisabledError(string documentTypeCode)
        {
            return $"Nie może być użyty gdy typ dokumentu {documentTypeCode} nie ma włączonego trzeciego kontrahenta";
        }
    }
}
