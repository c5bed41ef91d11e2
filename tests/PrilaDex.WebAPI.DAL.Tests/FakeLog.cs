/*
 * Log sink for tests that keeps each message text passed to ILogService in Messages, in call
 * order; exceptions themselves are never stored.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Base.Interfaces;

namespace PrilaDex.WebAPI.DAL.Tests
{
    public class FakeLog : ILogService
    {
        public List<string> Messages { get; } = new List<string>();
        /// <summary>
        /// Overloads that take only an exception carry no message, so nothing is added.
        /// </summary>
        public void Debug(Exception exception) { }
        public void Debug(string message, Exception exception) => Messages.Add(message);
        public void Debug(string message) => Messages.Add(message);
        public void Info(Exception exception) { }
        public void Info(string message, Exception exception) => Messages.Add(message);
        public void Info(string message) => Messages.Add(message);
        public void Warn(Exception exception) { }
        public void Warn(string message, Exception exception) => Messages.Add(message);
        public void Warn(string message) => Messages.Add(message);
        public void Error(Exception exception) { }
        public void Error(string message, Exception exception) => Messages.Add(message);
        public void Error(string message) => Messages.Add(message);
    }
}
