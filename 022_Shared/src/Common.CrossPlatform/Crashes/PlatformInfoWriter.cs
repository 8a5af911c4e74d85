/*
 * Writes the details of a PlatformInfo to a TextWriter as "Key: value" lines, skipping fields that
 * are blank.
 */
using System;
using System.IO;
using Core.Crashes;

namespace SYDENOR.Common.Crashes
{
    public class PlatformInfoWriter : IPlatformInfoWriter
    {
        private readonly PlatformInfo _platformInfo;

        public PlatformInfoWriter(PlatformInfo platformInfo)
        {
            _platformInfo = platformInfo;
        }

        /// <summary>
        /// The line order is fixed: package, version, OS, OS version, manufacturer, model, date,
        /// product id. The OS version line needs both the key and the value, and uses the key as
        /// its label: the key "OsBuild" with the value "9" gives "OsBuild: 9".
        /// </summary>
        public void Write(TextWriter w)
        {
            if (!string.IsNullOrWhiteSpace(_platformInfo.AppPackageName))
            {
                w.WriteLine("Package: {0}", _platformInfo.AppPackageName);
            }

            if (!string.IsNullOrWhiteSpace(_platformInfo.AppVersion))
            {
                w.WriteLine("Version: {0}", _platformInfo.AppVersion);
            }

            if (!string.IsNullOrWhiteSpace(_platformInfo.OsPlatform))
            {
                w.WriteLine("OS: {0}", _platformInfo.OsPlatform);
            }

            if (!string.IsNullOrWhiteSpace(_platformInfo.OsVersionKey) && !string.IsNullOrWhiteSpace(_platformInfo.OsVersion))
            {
                w.WriteLine("{0}: {1}", _platformInfo.OsVersionKey, _platformInfo.OsVersion);
            }

            if (!string.IsNullOrWhiteSpace(_platformInfo.Manufacturer))
            {
                w.WriteLine("Manufacturer: {0}", _platformInfo.Manufacturer);
            }

            if (!string.IsNullOrWhiteSpace(_platformInfo.Model))
            {
                w.WriteLine("Model: {0}", _platformInfo.Model);
            }

            // This line is always written, as the current UTC time in round-trip "o" format.
            w.WriteLine("Date: {0}", DateTime.UtcNow.ToString("o"));

            if (!string.IsNullOrWhiteSpace(_platformInfo.ProductId))
            {
                w.WriteLine("Product-ID: {0}", _platformInfo.ProductId);
            }
        }
    }
}
