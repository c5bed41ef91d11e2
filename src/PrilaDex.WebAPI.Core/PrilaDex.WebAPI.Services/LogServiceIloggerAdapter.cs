/*
 * Implements the same ILogService and IMessageBus interfaces as LogService by forwarding to a
 * Microsoft.Extensions.Logging ILogger supplied through the constructor. Debug, Info, Warn and
 * Error map to LogDebug, LogInformation, LogWarning and LogError. SendMessage routes by message
 * type onto those same levels.
 */
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Base.Interfaces;
using System;

namespace PrilaDex.WebAPI.Services
{
    public class LogServiceIloggerAdapter: ILogService, IMessageBus
    {

        private readonly ILogger _logger;

        public LogServiceIloggerAdapter(ILogger logger)
        {
            _logger = logger;
        }

        public void Debug(Exception exception)
        {
            // Overloads that take only an exception use its Message as the log text, so a null
            // exception throws NullReferenceException here before anything is logged.
            _logger.LogDebug(exception, exception.Message);
        }

        public void Debug(string message, Exception exception)
        {
            _logger.LogDebug(exception, message);
        }

        public void Debug(string message)
        {
            _logger.LogDebug(message);
        }

        public void Error(Exception exception)
        {
            _logger.LogError(exception, exception.Message);
        }

        public void Error(string message, Exception exception)
        {
            _logger.LogError(exception, message);
        }

        public void Error(string message)
        {
            _logger.LogError(message);
        }

        public void Info(Exception exception)
        {
            _logger.LogInformation(exception, exception.Message);
        }

        public void Info(string message, Exception exception)
        {
            _logger.LogInformation(exception, message);
        }

        public void Info(string message)
        {
            _logger.LogInformation(message);
        }

        public void SendMessage(string message)
        {
            // Logged at Information level, the same as Info(string).
            _logger.LogInformation(message);
        }

        public void SendMessage(enumMessageType type, string message)
        {
            switch(type)
            {
                case enumMessageType.Error:
                    _logger.LogError(message);
                    break;
                case enumMessageType.Info:
                    _logger.LogInformation(message);
                    break;
                case enumMessageType.Warning:
                    _logger.LogWarning(message);
                    break;
                default:
                    // Unlike LogService, any enumMessageType value other than Error, Info and
                    // Warning throws InvalidOperationException, whose message is just the text
                    // "type".
                    throw new InvalidOperationException(nameof(type));
            }
        }

        public void SendMessage(Exception exc)
        {
            // The exception object is passed through, so the logging provider receives its stack
            // trace directly instead of the pre-formatted string that LogService builds.
            _logger.LogError(exc, exc.Message);
        }

        public void Warn(Exception exception)
        {
            _logger.LogWarning(exception, exception.Message);
        }

        public void Warn(string message, Exception exception)
        {
            _logger.LogWarning(exception, message);
        }

        public void Warn(string message)
        {
            _logger.LogWarning(message);
        }
    }
}
