/*
 * Logs at six levels from Trace to Fatal, each with one overload taking an optional exception and
 * one taking format arguments.
 */
using System;

namespace RemoteResources
{
    public interface IRemoteResourceLogger
    {
        /// <summary>
        /// A call with only a message binds to this Exception overload, because C# prefers a
        /// normal-form match over a params expansion.
        /// </summary>
        void Trace(string message, Exception ex = null);

        void Trace(string message, params object[] ps);

        void Debug(string message, Exception ex = null);

        void Debug(string message, params object[] ps);

        void Info(string message, Exception ex = null);

        void Info(string message, params object[] ps);

        void Warn(string message, Exception ex = null);

        void Warn(string message, params object[] ps);

        void Error(string message, Exception ex = null);

        void Error(string message, params object[] ps);

        void Fatal(string message, Exception ex = null);

        void Fatal(string message, params object[] ps);
    }
}
