/*
 * Forwards the engine's formatted output to an XLog logger named Evtero at Debug level, category
 * UiEngine.
 */
using BRITEVEX.Shared.Logging;

using XLog;

namespace BRITEVEX.Arena.Dev
{
	class LogOutput : Evtero.Dev.ILogOuput
	{
		private readonly Logger Log = LogManager.Default.GetLogger(nameof(Evtero), null);

		public void WriteLine(string format, params object[] args)
		{
			Log.Debug(LogCategory.UiEngine, string.Format(format, args));
		}
	}
}
