/*
 * Exception with the default message, signalling that open-session retries ran out.
 */
using System;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class JobOpenSessionRetryCountExceededException : Exception
    {
        public JobOpenSessionRetryCountExceededException()
        {

        }
    }
}
