/*
 * Holds a message text, an optional exception and its timestamp.
 */
using System;

namespace PrilaDex.WebAPI.Configurator.Models
{
    public class MessageModel
    {
        public string Message { get; set; }

        public Exception Exception { get; set; }

        public DateTime Date { get; set; }
    }
}
