/*
 * Exception for a price list that cannot be found, with one Polish message for each way of
 * identifying it: none, id, code, or both.
 */
using System;

namespace PrilaDex.WebAPI.Module.Products.Exceptions
{
    public class PriceListNotFoundException : Exception
    {
        public PriceListNotFoundException() : base($"Nie odnaleziono żądanego cennika.") { }

        /// <summary>
        /// A null id interpolates as empty text, so the brackets in the message stay empty.
        /// </summary>
        public PriceListNotFoundException(int? id) : base($"Nie odnaleziono żądanego cennika o id: [{id}].") { }

        public PriceListNotFoundException(string code) : base($"Nie odnaleziono żądanego cennika o kodzie: [{code}].") { }

        public PriceListNotFoundException(int? id, string code) : base($"Nie odnaleziono żądanego cennika o id: [{id}] i kodzie: [{code}].") { }

        public const string SwaggerDescription = "Kiedy nie odnaleziono żądanego cennika.";
    }
}
