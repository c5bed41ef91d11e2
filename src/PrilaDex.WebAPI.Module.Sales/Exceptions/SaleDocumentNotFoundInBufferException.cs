using System;

namespace PrilaDex.WebAPI.Module.Sales.Exceptions
{
    /// <summary>
    /// Sale Document exceptions.
    /// </summary>
    public class SaleDocumentNotFoundInBufferException : Exception
    {
        /// <summary>
        /// Swagger description.
        /// </summary>
        public const string SwaggerDescription = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży w buforze.";

        /// <summary>
        /// Constructs a new SaleDocumentNotFoundInBufferException.
        /// </summary>
        public SaleDocumentNotFoundInBufferException()
            : base("Nie odnaleziono żądanego dokumentu sprzedaży w buforze.")
        {
        }

        /// <summary>
        /// Constructs a new SaleDocumentNotFoundInBufferException.
        /// </summary>
        /// <param name="id">Document Id.</param>
        public SaleDocumentNotFoundInBufferException(int? id)
            : base($"Nie odnaleziono żądanego dokumentu sprzedaży o id: [{id}] w buforze.")
        {
        }

        /// <summary>
        /// Constructs a new SaleDocumentNotFoundInBufferException.
        /// </summary>
        /// <param name="number">Document number.</param>
        public SaleDocumentNotFoundInBufferException(string number)
            : base($"Nie odnaleziono żądanego dokumentu sprzedaży o numerze: [{number}] w buforze.")
        {
        }

        /// <summary>
        /// Constructs a new SaleDocumentNotFoundInBufferException.
        /// </summary>
        /// <param name="id">Document Id.</param>
        /// <param name="number">Document number.</param>
        public SaleDocumentNotFoundInBufferException(int? id, string number)
            : base($"Nie odnaleziono żądanego dokumentu sprzedaży o id: [{id}] i numerze: [{number}] w buforze.")
        {
        }
    }
}
