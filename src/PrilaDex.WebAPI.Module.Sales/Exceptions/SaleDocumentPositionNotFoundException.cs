using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
    /// <summary>
    /// Sale Document position exceptions.
    /// </summary>
    public class SaleDocumentPositionNotFoundException : Exception
    {
        /// <summary>
        /// Swagger description.
        /// </summary>
        public const string SwaggerDescription = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży";

        /// <summary>
        /// Constructs a new SaleDocumentPositionNotFoundException.
        /// </summary>
        public SaleDocumentPositionNotFoundException()
            : base("Nie odnaleziono żądanej pozycji dokumentu sprzedaży.")
        {
        }

        /// <summary>
        /// Constructs a new SaleDocumentPositionNotFoundException.
        /// </summary>
        /// <param name="id">Document Position Id.</param>
        public SaleDocumentPositionNotFoundException(int? id)
            : base($"Nie odnaleziono żądanej pozycji dokumentu sprzedaży o id: [{id}].")
        {
        }
    }
}
