/*
 * Exception for a requested session that cannot be found, with an optional custom message and a
 * constant description text.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class SessionNotFoundException : Exception
    {
        public const string SwaggerDescription = "W przypadku gdy nie odnaleziono żądanej sesji";
        public SessionNotFoundException()
        {
        }

        public SessionNotFoundException(string message)
            :base(message)
        {
        }
    }
}
