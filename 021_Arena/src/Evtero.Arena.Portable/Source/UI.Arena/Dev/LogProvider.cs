/*
 * Asks each file target found in the default log configuration for its last logs and returns them
 * decoded from UTF-8 bytes into strings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using XLog;

namespace BRITEVEX.Arena.Dev
{
	public static class LogProvider
	{
		public static IEnumerable<string> GetLogs(int count)
		{
			var fileTargets = LogManager.Default.Config.GetFileTargets();
			byte[][] logs = fileTargets.SelectMany(t=>t.CollectLastLogs(count)).ToArray();
			return logs.Select(log => Encoding.UTF8.GetString(log, 0, log.Length));
		}
	}
}
