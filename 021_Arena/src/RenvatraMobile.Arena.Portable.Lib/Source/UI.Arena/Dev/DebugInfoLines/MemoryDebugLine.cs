/*
 * Shows device memory usage against total memory, plus texture and Bink memory and the number of
 * loaded content managers, colored critical once usage exceeds 80% of total.
 */
using System;

using Evtero;

using SYDENOR.Common.DebugInfo;

using BRITEVEX.Shared.Common;

using XLog;

namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
	public class MemoryDebugLine : DebugLine
	{
		/// <summary>
		/// Placeholders follow the argument order: 0 usage, 1 total, 2 texture, 3 Bink memory, 4
		/// content manager count.
		/// </summary>
		private const string Format = "Memory: {0}Mb (T: {2} ({4}) | V: {3}) / {1} Mb";

		private readonly IDeviceInfo _deviceInfo;

		public MemoryDebugLine(int priority, IDeviceInfo deviceInfo)
			: base(priority, 60)
		{
			_deviceInfo = deviceInfo;
		}

		private static double ToMb(Int64 bytes)
		{
			// Rounds to whole megabytes: 5,500,000 bytes is about 5.25 MB and shows as 5.
			return Math.Round(bytes/1024.0/1024.0, 0);
		}

		private static double ToMb(int bytes)
		{
			return Math.Round(bytes/1024.0/1024.0, 0);
		}

		private static bool IsMemoryLimit(Int64 usage, Int64 total)
		{
			return ((float) usage/total) > 0.8f;
		}

		protected override void UpdateDebugLine(GameTime gameTime)
		{
			Int64 usage = _deviceInfo.MemoryUsage;
			Int64 total = _deviceInfo.TotalMemory;

			Color color = IsMemoryLimit(usage, total) ? DebugColors.CriticalColor : DebugColors.InfoColor;

			var message = string.Format(Format, ToMb(usage), ToMb(total), ToMb(PerformanceCollector.TextureMemory), ToMb(PerformanceCollector.BinkMemory), PerformanceCollector.LoadedContentManagers.Count);
			Update(message, color);
		}
	}
}
