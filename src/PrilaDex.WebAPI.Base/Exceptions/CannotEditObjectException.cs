/*
 * Exception for an object that another user is currently editing. The three constructors build the
 * Polish message with no identity, with a user id, or with a user name.
 */
using System;

namespace PrilaDex.WebAPI.Base.Exceptions
{
    public class CannotEditObjectException : Exception
    {
        public const string SwaggerDescription = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.";
        public CannotEditObjectException()
            : base("Żądany obiekt znajduje się w trybie edycji przez innego użytkownika systemu.")
        {
        }

        /// <summary>
        /// A null userId leaves empty brackets in the message.
        /// </summary>
        public CannotEditObjectException(int? userId)
            : base($"Żądany obiekt znajduje się w trybie edycji przez innego użytkownika systemu o id: [{userId}].")
        {
        }

        public CannotEditObjectException(string userName)
            : base($"Żądany obiekt znajduje się w trybie edycji przez użytkownika [{userName}].")
        {
        }
    }
}
