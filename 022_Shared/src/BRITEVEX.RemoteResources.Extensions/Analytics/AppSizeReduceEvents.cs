/*
 * Builds analytics event-stream events for asset-map, download-start and package failures by
 * forwarding the arguments to the like-named ES methods and returning their result. Each method
 * that takes an exception passes it through ESUtils.WrapError instead of passing the raw
 * Exception. The class keeps no state, so its methods can be called in any order.
 */
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using System;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public static class AppSizeReduceEvents
	{
		public static EventStreamEvent AssetsMapErrorEvent(string package, string version, string url, Exception error)
		{
			return ES.AssetsMapErrorEvent(package, version, url, ESUtils.WrapError(error));
		}

		public static EventStreamEvent AssetsMapInvalidEvent(string package, string version, string url, Exception error)
		{
			return ES.AssetsMapInvalidEvent(package, version, url, ESUtils.WrapError(error));
		}

		public static EventStreamEvent AssetsStartDownloadError(string package, string version, string url, string path, Exception error)
		{
			return ES.AssetsStartDownloadErrorEvent(package, version, url, path, ESUtils.WrapError(error));
		}

		public static EventStreamEvent GameAssetsMapErrorEvent(string package, string version, string url, Exception error)
		{
			return ES.GameAssetsMapErrorEvent(package, version, url, ESUtils.WrapError(error));
		}

		public static EventStreamEvent GameAssetsMapInvalidEvent(string package, string version, string url, Exception error)
		{
			return ES.GameAssetsMapInvalidEvent(package, version, url, ESUtils.WrapError(error));
		}

		public static EventStreamEvent PackageDownloadAttemptEvent(string package, string pkgVersion, string url, uint attempt)
		{
			// The unsigned attempt counter goes out as text, for example attempt 3 becomes "3".
			return ES.PackageDownloadAttemptEvent(package, pkgVersion, url, attempt.ToString());
		}

		public static EventStreamEvent PackageErrorEvent(string package, string pkgVersion, string url, Exception error)
		{
			return ES.PackageErrorEvent(package, pkgVersion, url, ESUtils.WrapError(error));
		}

		public static EventStreamEvent PackageProcessNewBundlesErrorEvent(string package, string pkgVersion, string url, Exception error)
		{
			return ES.PackageErrorEvent(package, pkgVersion, url, ESUtils.WrapError(error));
		}
	}
}
