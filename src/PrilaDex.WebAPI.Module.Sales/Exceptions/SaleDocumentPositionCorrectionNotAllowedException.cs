using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
    /// <summary>
    /// Sale Document position exceptions.
    /// </summary>
    public class SaleDocumentPositionCorrectionNotAllowedException : Exception
    {
        /// <summary>
        /// Swagger description.
        /// </summary>
        public const string SwaggerDescription = "W przypadku gdy zostaną jednocześnie skorygowane kurs waluty i pozycja.";

        /// <summary>
        /// Constructs a new SaleDocumentPositionCorrectionNotAllowedException.
        /// </summary>
        public SaleDocumentPositionCorrectionNotAllowedException()
            : base("Niedozwolona korekta pozycji. Jednoczesna korekta kursu waluty i pozycji jest niemożliwa.")
        {
        }
    }
}
