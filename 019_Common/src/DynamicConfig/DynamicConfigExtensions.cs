/*
 * Turns the options into a prefix list, adds an optional version prefix at the end, applies the
 * list to the config and rebuilds it. Because the version prefix is last, its keys override those
 * of every other prefix. For example, version 1.2.3 gives "v1.2" with Weak and "v1.2.3" with
 * Strict.
 */
using System;
using System.Linq;

namespace DynamicConfig
{
    public static class DynamicConfigExtensions
    {
        public static void Build(this IDynamicConfig config, DynamicConfigOptions options)
        {
            var prefixes = (options.Prefixes ?? Enumerable.Empty<string>()).ToList();
            if (options.AppVersion != null)
            {
                Version v = options.AppVersion;
                prefixes.Add(options.VersionComparer == VersionComparer.Weak
                    ? "v" + v.Major + "." + v.Minor
                    : "v" + v.ToString(Math.Max(2, Math.Min(4, CountParts(v)))));
            }
            config.SetPrefixes(prefixes.ToArray());
            config.Build();
        }

        private static int CountParts(Version v) => v.Revision >= 0 ? 4 : v.Build >= 0 ? 3 : 2;
    }
}
