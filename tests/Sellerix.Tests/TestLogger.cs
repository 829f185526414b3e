using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Sellerix.Tests {
    /// <summary>
    /// Keeps what the library logs, so a test can see an error or a warning.
    /// </summary>
    public class TestLogger : ILogger {

        public List<LogLevel> Levels { get; } = new List<LogLevel>();

        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
            Levels.Add(logLevel);
    }
}
