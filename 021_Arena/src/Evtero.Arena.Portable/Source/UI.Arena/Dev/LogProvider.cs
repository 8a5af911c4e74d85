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
			byte[][] array = fileTargets.SelectMany(t=>t.CollectLastLogs(count)).ToArray();
			return array.Select(log => Encoding.UTF8.GetString(log, 0, log.Length));
		}
	}
}
