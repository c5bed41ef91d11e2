using System;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    [System.Obsolete(@"Ten interfejs nie jest już wspierany, naelży skorzystać z interfejsu Microsoft.Extensions.Logging.ILogger")]
    public interface IMessageBus
    {
        void SendMessage(string message);

        void SendMessage(enumMessageType type, string message);

        void SendMessage(Exception exc);
    }

    /// <summary>
    /// The aliases share values with Info, Warning and Error, so comparisons cannot tell Debug or
    /// Azure apart from Info.
    /// </summary>
    public enum enumMessageType
    {
        Info,

        Warning,

        Error,

        // Te same rodzaje pod nazwami używanymi w modułach Products i Sales oraz w serwerze PrilaDex.WebAPI
        INFO = Info,
        mtInformation = Info,
        mtWarning = Warning,
        mtError = Error,
        // komunikaty "nie znaleziono" w kontrolerach; loggery znają tylko Info/Warning/Error
        Debug = Info,
        Azure = Info
    }
}
