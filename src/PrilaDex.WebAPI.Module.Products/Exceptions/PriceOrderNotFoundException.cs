/*
 * Exception with one fixed Polish message, raised when the order built for computing product
 * prices is missing.
 */
using System;

namespace PrilaDex.WebAPI.Module.Products.Exceptions
{
    public class PriceOrderNotFoundException : Exception
    {
        public PriceOrderNotFoundException() : base($"Nie odnaleziono zamówienia utworzonego na potrzeby wyliczenia cen towarów.") { }
    }
}
