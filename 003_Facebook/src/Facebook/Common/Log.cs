/*
 * A static logging facade that forwards every call to one shared IFacebookLogger set through
 * Initialize. Each severity has two overloads, one with an optional exception and one with params
 * format arguments. Each overload routes to the private Write with the same parameter shape, which
 * then calls the logger overload of that shape. Until Initialize is called, or if it is given
 * null, every call does nothing.
 */
using System;

namespace Facebook.Common
{
    public static class Log
    {
        /// <summary>
        /// Shared by all callers; each Initialize call replaces it rather than adding another
        /// logger.
        /// </summary>
        private static IFacebookLogger _logger;

        public static void Initialize(IFacebookLogger logger)
        {
            _logger = logger;
        }

        public static void Trace(string message, Exception ex = null)
        {
            Write(LogLevel.Trace, message, ex);
        }

        public static void Trace(string message, params object[] ps)
        {
            Write(LogLevel.Trace, message, ps);
        }

        public static void Debug(string message, Exception ex = null)
        {
            Write(LogLevel.Debug, message, ex);
        }

        public static void Debug(string message, params object[] ps)
        {
            Write(LogLevel.Debug, message, ps);
        }

        public static void Info(string message, Exception ex = null)
        {
            Write(LogLevel.Info, message, ex);
        }

        public static void Info(string message, params object[] ps)
        {
            Write(LogLevel.Info, message, ps);
        }

        public static void Warn(string message, Exception ex = null)
        {
            Write(LogLevel.Warn, message, ex);
        }

        public static void Warn(string message, params object[] ps)
        {
            Write(LogLevel.Warn, message, ps);
        }

        public static void Error(string message, Exception ex = null)
        {
            Write(LogLevel.Error, message, ex);
        }

        public static void Error(string message, params object[] ps)
        {
            Write(LogLevel.Error, message, ps);
        }

        public static void Fatal(string message, Exception ex = null)
        {
            Write(LogLevel.Fatal, message, ex);
        }

        public static void Fatal(string message, params object[] ps)
        {
            Write(LogLevel.Fatal, message, ps);
        }

        #region Util functions

        /// <summary>
        /// Skips the call when no logger is set, so logging before Initialize does nothing instead
        /// of throwing a NullReferenceException.
        /// </summary>
        private static void Write(LogLevel level, string message, params object[] ps)
        {
            if(_logger != null)
                _logger.Write(level, message, ps);
        }

        private static void Write(LogLevel level, string message, Exception ex = null)
        {
            if(_logger != null)
                _logger.Write(level, message, ex);
        }
        #endregion
    }
}
