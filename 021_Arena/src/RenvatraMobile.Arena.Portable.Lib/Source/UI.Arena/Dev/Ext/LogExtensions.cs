/*
 * Reads the TargetConfigs field of a log config through reflection, takes each entry's Target
 * field and keeps only file targets; failure reading TargetConfigs yields an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using XLog;

namespace BRITEVEX.Arena.Dev
{
	public static class LogExtensions
	{
		public static IEnumerable<IFileTarget> GetFileTargets(this LogConfig @this)
		{
			try
			{
				IEnumerable<object> targetConfigs = (IEnumerable<object>)typeof(LogConfig).GetTypeInfo().GetDeclaredField("TargetConfigs").GetValue(@this);
				return targetConfigs.Select(x => x.GetType().GetTypeInfo().GetDeclaredField("Target").GetValue(x)).OfType<IFileTarget>();
			}
			catch
			{
				return Enumerable.Empty<IFileTarget>();
			}
		}
	}
}
