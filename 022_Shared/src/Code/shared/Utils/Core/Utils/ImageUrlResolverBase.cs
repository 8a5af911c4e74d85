/*
 * Builds image URL variants: one with a cache query parameter taken from the id passed to the
 * constructor, and one with a suffix placed before the extension. It also records whether the
 * screen ratio is within 0.01 of 4:3.
 */
using SYDENOR.Common.Screen;

namespace SYDENOR.Common.Utils
{
	public class ImageUrlResolverBase
	{
		protected const string CachedUrlTemplate = "{0}?cache={1}";

		protected readonly bool IsRatio4x3;

		protected readonly int CacheId;

		public ImageUrlResolverBase(ScreenSettings screenSettings, int cacheId)
		{
			CacheId = cacheId;
			IsRatio4x3 = (screenSettings.ScreenRatio.Ratio - AspectRatio.Aspect4X3.Ratio).IsInsignificant(0.01f);
		}

		public string UrlWithCache(string url)
		{
			return $"{url}?cache={CacheId}";
		}

		public string UrlWithSuffix(string url, string suffix)
		{
			// The suffix goes before the last '.', so "bg.png" with "_4x3" gives "bg_4x3.png"; a
			// URL with no '.' comes back unchanged.
			int length = url.LastIndexOf('.');
			if (length == -1)
			{
				return url;
			}
			return url.Insert(length, suffix);
		}
	}
}
