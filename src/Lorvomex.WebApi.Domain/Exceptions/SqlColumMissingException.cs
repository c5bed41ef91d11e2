/*
 * Signals that a card index XML structure definition disagrees with the database structure; the
 * message may name the card index.
 */
using System;

namespace Lorvomex.WebApi.Domain.Exceptions
{
    public class SqlColumMissingException : Exception
    {
        public const string SwaggerDescription = "W przypadku niezgodnej definicji struktury w pliku XML dla kartoteki ze strukturą bazy danych.";

        public SqlColumMissingException() : base("Niezgodna definicja struktury w pliku XML dla kartoteki ze strukturą bazy danych.")
        {
        }

        /// <summary>
        /// A null name concatenates as empty, which leaves two spaces where the name would be.
        /// </summary>
        public SqlColumMissingException(string cardIndexName) : base("Niezgodna definicja struktury w pliku XML dla kartoteki " + cardIndexName + " ze strukturą bazy danych.")
        {
        }
    }
}
