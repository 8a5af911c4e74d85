/*
 * Settings read by the Build extension. A null Prefixes list counts as empty, and a null
 * AppVersion adds no version prefix.
 */
using System;
using System.Collections.Generic;

namespace DynamicConfig
{
    public class DynamicConfigOptions
    {
        public List<string> Prefixes { get; set; } = new List<string>();
        public Version AppVersion { get; set; }
        public VersionComparer VersionComparer { get; set; }
    }
}
