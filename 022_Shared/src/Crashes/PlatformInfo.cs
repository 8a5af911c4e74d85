/*
 * Holds app and device details for crash reports. ToString renders the non-blank details as "Key:
 * value" lines joined by the platform newline, in the same order PlatformInfoWriter uses, and
 * always includes a UTC round-trip date.
 */
using System;
using System.Collections.Generic;

namespace SYDENOR.Common.Crashes
{
    public class PlatformInfo
    {
        public string AppPackageName;

        public string AppVersion;
        public string AppVersionName;
        public string Manufacturer;
        public string Model;
        public string OsPlatform;
        public string OsVersionKey;
        public string OsVersion;

        /// <summary>
        /// SdkName, SdkVersion, UserAgentString and AppVersionName are not part of ToString.
        /// </summary>
        public string SdkName;
        public string SdkVersion;
        public string UserAgentString;
        public string ProductId;

        public override string ToString()
        {
            var sb = new List<string>();
            if (!string.IsNullOrWhiteSpace(AppPackageName))
            {
                sb.Add("Package: " + AppPackageName);
            }

            if (!string.IsNullOrWhiteSpace(AppVersion))
            {
                sb.Add("Version: " + AppVersion);
            }

            if (!string.IsNullOrWhiteSpace(OsPlatform))
            {
                sb.Add("OS: " + OsPlatform);
            }

            // The OS version line is added only when both the key and the value are non-blank, and
            // the key serves as its label.
            if (!string.IsNullOrWhiteSpace(OsVersionKey) && !string.IsNullOrWhiteSpace(OsVersion))
            {
                sb.Add(OsVersionKey + ": " + OsVersion);
            }

            if (!string.IsNullOrWhiteSpace(Manufacturer))
            {
                sb.Add("Manufacturer: " + Manufacturer);
            }

            if (!string.IsNullOrWhiteSpace(Model))
            {
                sb.Add("Model: " + Model);
            }

            // Always added: {0:o} gives the current UTC time in round-trip format.
            sb.Add(string.Format("Date: {0:o}", DateTime.UtcNow));

            if (!string.IsNullOrWhiteSpace(ProductId))
            {
                sb.Add("Product - ID: " + ProductId);
            }

            return string.Join(Environment.NewLine, sb);
        }
    }
}
