/*
 * Supplies the parallel download count for the web loader, read from dynamic config key
 * "http:parallel_downloads_amount" with a default of 3.
 */
using DynamicConfig;
using SYDENOR.Common.Network;

namespace BRITEVEX.Shared.Loader
{
	public class WebLoaderSettings : IWebLoaderSettings
	{
		private const int DefaultParallelDownloadsAmount = 3;

		private   readonly int       _parallelDownloadsAmount = DefaultParallelDownloadsAmount;

		public WebLoaderSettings(IDynamicConfig dynamicConfig)
		{
			// When the key is missing or not readable as an int, the field keeps its default of 3;
			// any int that is found, including zero, replaces it.
			if (dynamicConfig.TryGet("http:parallel_downloads_amount", out int amount))
			{
				_parallelDownloadsAmount = amount;
			}
		}

		public int ParallelDownloadsAmount { get { return _parallelDownloadsAmount; } }
	}
}
