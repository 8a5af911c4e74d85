/*
 * Routes every level of the remote resources library's logging interface to one XLog logger named
 * "RemoteResources". Each level has two overloads. One passes a message and an optional exception
 * through unchanged. The other formats the message with string.Format first, which throws
 * FormatException if the message refers to more arguments than it was given.
 */
using System;
using RemoteResources;
using XLog;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceLogger : IRemoteResourceLogger
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteResources");

        public void Trace(string message, Exception ex = null)
        {
            Log.Trace(message, ex);
        }

        /// <summary>
        /// This overload always formats the message, so literal braces in it must be written as {{
        /// and }}.
        /// </summary>
        public void Trace(string message, params object[] ps)
        {
            Log.Trace(string.Format(message, ps));
        }

        public void Debug(string message, Exception ex = null)
        {
            Log.Debug(message, ex);
        }

        public void Debug(string message, params object[] ps)
        {
            Log.Debug(string.Format(message, ps));
        }

        public void Info(string message, Exception ex = null)
        {
            Log.Info(message, ex);
        }

        public void Info(string message, params object[] ps)
        {
            Log.Info(string.Format(message, ps));
        }

        public void Warn(string message, Exception ex = null)
        {
            Log.Warn(message, ex);
        }

        public void Warn(string message, params object[] ps)
        {
            Log.Warn(string.Format(message, ps));
        }

        public void Error(string message, Exception ex = null)
        {
            Log.Error(message, ex);
        }

        public void Error(string message, params object[] ps)
        {
            Log.Error(string.Format(message, ps));
        }

        public void Fatal(string message, Exception ex = null)
        {
            Log.Fatal(message, ex);
        }

        public void Fatal(string message, params object[] ps)
        {
            Log.Fatal(string.Format(message, ps));
        }
    }
}
