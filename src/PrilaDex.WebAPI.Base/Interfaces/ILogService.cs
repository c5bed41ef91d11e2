using System;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    /// <summary>
    ///     Serwis do logowania
    /// </summary>
    [System.Obsolete(@"Ten interfejs nie jest już wspierany, należy skorzystać z interfejsu Microsoft.Extensions.Logging.ILogger")]
    public interface ILogService
    {
        /// <summary>
        ///     Loguje wyjątek z poziomem Debug
        /// </summary>
        /// <param name="exception"></param>
        void Debug(Exception exception);

        /// <summary>
        ///     Loguje wiadomość i wyjątek z poziomem Debug
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        void Debug(string message, Exception exception);

        /// <summary>
        ///     Loguje wiadomość z poziojem Debug
        /// </summary>
        /// <param name="message"></param>
        void Debug(string message);


        /// <summary>
        ///     Loguje wyjątek z poziojem Info
        /// </summary>
        /// <param name="exception"></param>
        void Info(Exception exception);

        /// <summary>
        ///     Loguje wiadomość i wyjątek z poziojem Info
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        void Info(string message, Exception exception);

        /// <summary>
        ///     Loguje wiadomość z poziojem Info
        /// </summary>
        /// <param name="message"></param>
        void Info(string message);


        /// <summary>
        ///     Loguje wyjątek z poziojem Warn
        /// </summary>
        /// <param name="exception"></param>
        void Warn(Exception exception);

        /// <summary>
        ///     Loguje wiadomość i wyjątek z poziojem Warn
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        void Warn(string message, Exception exception);

        /// <summary>
        ///     Loguje wiadomość z poziojem Warn
        /// </summary>
        /// <param name="message"></param>
        void Warn(string message);


        /// <summary>
        ///     Loguje wyjątek z poziomem Error
        /// </summary>
        /// <param name="exception"></param>
        void Error(Exception exception);

        /// <summary>
        ///     Loguje wiadomość i wyjątek z poziomem Error
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        void Error(string message, Exception exception);

        /// <summary>
        ///     Loguje wiadomość z poziojem Error
        /// </summary>
        /// <param name="message"></param>
        void Error(string message);
    }
}
