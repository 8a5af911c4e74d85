/*
 * Keeps process-wide, in-memory lookups for remote resources: which resource ids are on version 3,
 * which downloaded zip version below 3 each id has, and known sizes per id and version string.
 * Lookups on missing entries fall back to false, version 0.0.0 or size 0.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.RemoteResourcesExtensions
{
    public static class ResourceVersionProvider
    {
        private static readonly Dictionary<int, bool> V3Resources = new Dictionary<int, bool>();
        private static readonly Dictionary<int, Version> DownloadedZipVersion = new Dictionary<int, Version>();
        private static readonly Dictionary<string, int> ResourceSize = new Dictionary<string, int>();

		public static bool IsV3(int resourceId)
		{
		    return V3Resources.ContainsKey(resourceId);
		}

        public static bool IsZipDownloaded(int resourceId)
        {
            return DownloadedZipVersion.ContainsKey(resourceId);
        }

        public static void AddZipDownloaded(int resourceId, string strVersion)
        {
            // new Version throws on text that isn't a valid version; only majors below 3 are
            // recorded, so "2.5.1" is stored while "3.0" leaves the map unchanged.
            var version = new Version(strVersion);
            if (version.Major < 3)
            {
                DownloadedZipVersion[resourceId] = version;
            }
        }

        public static Version GetZipDownloadVersion(int resourceId)
        {
            if (IsZipDownloaded(resourceId))
                return DownloadedZipVersion[resourceId];

            return new Version("0.0.0");
        }


        public static void AddVersion(int resourceId, Version version)
        {
            // A major of exactly 3 marks the id as version 3, and any other major clears the mark;
            // only key presence matters, since the stored value is always true.
            if (version.Major == 3)
            {
                V3Resources[resourceId] = true;
            }
            else
            {
                RemoveV3(resourceId);
            }
        }

        private static void RemoveV3(int resourceId)
        {
            if (V3Resources.ContainsKey(resourceId))
            {
                V3Resources.Remove(resourceId);
            }
        }

        public static void RemoveZipDownloaded(int resourceId)
        {
            if (IsZipDownloaded(resourceId))
                DownloadedZipVersion.Remove(resourceId);
        }

        public static int GetResourceSize(int resourceId, string version)
        {
            var id = GetResourceId(resourceId, version);
            if (ResourceSize.ContainsKey(id))
            {
                return ResourceSize[id];
            }
            else
            {
                return 0;
            }
        }

        public static void SetResourceSize(int resourceId, string version, int size)
        {
            // Sizes of zero or less are ignored, so a previously stored size stays.
            if (size > 0)
            {
                ResourceSize[GetResourceId(resourceId, version)] = size;
            }
        }

        private static string GetResourceId(int resourceId, string version)
        {
            // The key combines both parts, e.g. id 12 and version "1.2" give "12_1.2".
            return resourceId + "_" + version;
        }
	}
}
