/*
 * Implements ILogService and IMessageBus on top of NLog, writing every call to the logger named
 * Main_logger. Each level method forwards to the matching NLog method, passing the exception first
 * when both a message and an exception are given. The SendMessage overloads route through Info,
 * Warn or Error.
 */
using System;
using PrilaDex.WebAPI.Base.Interfaces;
using NLog;
using Microsoft.Extensions.Logging;

namespace PrilaDex.WebAPI.Services
{
    [Obsolete("Ta implementacja nie jest już wspierana i zostanie usunięta, należy skorzystać z implementacji interfejsów PrilaDex.WebAPI.Services." + nameof(LogServiceIloggerAdapter))]
    public class LogService: ILogService, IMessageBus
    {
        
        /// <summary>
        /// Static, so all instances share it and each constructor call reassigns it; because the
        /// same name is requested each time, every instance logs through the one named logger.
        /// </summary>
        static Logger logger;

        public LogService()
        {
            logger= NLog.LogManager.GetLogger("Main_logger");
        }

        public void Error(Exception exception)
        {
            logger.Error(exception);
        }

        public void Error(string message, Exception exception)
        {
            logger.Error(exception, message);
        }

        public void Error(string message)
        {
            logger.Error(message);
        }

        public void Warn(Exception exception)
        {
            logger.Warn(exception);
        }

        public void Warn(string message, Exception exception)
        {
            logger.Warn(exception, message);
        }

        public void Warn(string message)
        {
            logger.Warn(message);
        }

        public void Info(Exception exception)
        {
            logger.Info(exception);
        }

        public void Info(string message, Exception exception)
        {
            logger.Info(exception, message);
        }

        public void Info(string message)
        {
            logger.Info(message);
        }

        public void Debug(Exception exception)
        {
            logger.Debug(exception);
        }

        public void Debug(string message, Exception exception)
        {
            logger.Debug(exception, message);
        }

        public void Debug(string message)
        {
            logger.Debug(message);
        }

        public void SendMessage(string message)
        {
            Info(message);
        }


        public void SendMessage(enumMessageType type, string message)
        {
            switch (type)
            {
                case enumMessageType.Info:
                    Info(message);
                    break;
                case enumMessageType.Warning:
                    Warn(message);
                    break;
                case enumMessageType.Error:
                    Error(message);
                    break;
                // Any other message type is dropped without logging, whereas
                // LogServiceIloggerAdapter throws in this case.
                default:
                    break;
            }
        }

        public void SendMessage(Exception exc)
        {
            // The exception object itself is not passed to NLog; its message and stack trace are
            // flattened into one error string, e.g. "Wystąpił błąd Timeout, poniżej StackTrace:"
            // followed by a new line and the trace.
            Error("Wystąpił błąd "+exc.Message+", poniżej StackTrace:"+Environment.NewLine+exc.StackTrace);
        }

        
    }
}
