/*
 * Adapts the Facebook library's logger interface to XLog, writing to a logger named Facebook and
 * translating the library's log levels to XLog levels.
 */
using Facebook.Common;

using XLog;

namespace BRITEVEX.Arena.Dev
{
	class FacebookLogger : IFacebookLogger
	{
		private Logger Log = LogManager.Default.GetLogger("Facebook", null);

		public void Write(Facebook.Common.LogLevel level, string message, params object[] ps)
		{
			// Formats message with the arguments before logging, so a placeholder in message
			// without a matching argument makes string.Format throw.
			Log.Log(this.GetLogLevel(level), string.Format(message, ps));
		}

		public void Write(Facebook.Common.LogLevel level, string message, System.Exception ex = null)
		{
			Log.Log(this.GetLogLevel(level), 0L, message, ex);
		}

		private XLog.LogLevel GetLogLevel(Facebook.Common.LogLevel level)
		{
			switch (level)
			{
				case Facebook.Common.LogLevel.Trace: return XLog.LogLevel.Trace;
				case Facebook.Common.LogLevel.Debug: return XLog.LogLevel.Debug;
				case Facebook.Common.LogLevel.Info: return XLog.LogLevel.Info;
				case Facebook.Common.LogLevel.Warn: return XLog.LogLevel.Warn;
				case Facebook.Common.LogLevel.Error: return XLog.LogLevel.Fatal;
				case Facebook.Common.LogLevel.Fatal: return XLog.LogLevel.Fatal;
				// Any level not listed maps to None.
				default: return XLog.LogLevel.None;
			}
		}
	}
}
