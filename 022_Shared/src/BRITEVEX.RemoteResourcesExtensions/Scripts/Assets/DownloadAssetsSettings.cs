/*
 * Reads two settings from an asset file storage when constructed: the locale from the first line
 * of "assets.locale" and the remote assets version from the first line of "assets.version". The
 * locale is read first and the version second. A failure in either read leaves the constructor as
 * a ContentException that wraps the cause. A missing version file turns DownloadFromServer off,
 * and a present one turns it on. A missing locale file leaves AssetsLocale null.
 */
using System;
using System.IO;
using ContentSystem;
using Evtero.Storage;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class DownloadAssetsSettings : IDownloadAssetsSettings, IAssetsLocaleReader
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(DownloadAssetsSettings));

        /// <summary>
        /// Starts true, but a constructor that completes has always overwritten it based on whether
        /// the version file exists. The setter lets callers change it afterwards.
        /// </summary>
        private bool _downloadFromServer = true;
        private Version _remoteAssetsVersion;
        private string _assetsLocale;

        public const string AssetsLocaleFileName = "assets.locale";
        public const string AssetsVersionFileName = "assets.version";

        public bool DownloadFromServer
        {
            get { return _downloadFromServer; }
            set { _downloadFromServer = value; }
        }

        public string AssetsLocale
        {
            get { return _assetsLocale; }
        }

        public Version RemoteAssetsVersion
        {
            get { return _remoteAssetsVersion; }
        }

        public DownloadAssetsSettings(IFileStorage assetStorage)
        {
            ReadLocaleFromFile(assetStorage, AssetsLocaleFileName);
            LoadVersionFromFile(assetStorage, AssetsVersionFileName);
        }

        private void LoadVersionFromFile(IFileStorage assetStorage, string versionFileName)
        {
            Log.Debug("Getting remote assets settings");
            try
            {
                if (assetStorage.StreamExists(versionFileName))
                {
                    using (var stream = assetStorage.OpenStream(versionFileName))
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            // ReadLine returns null for an empty file, and Version.Parse rejects
                            // null or malformed text such as "1.x". Either exception is rethrown
                            // below as ContentException, so a bad version file fails construction
                            // instead of turning downloads off.
                            _remoteAssetsVersion = Version.Parse(reader.ReadLine());
                            _downloadFromServer = true;
                        }
                    }
                }
                else
                {
                    Log.Trace($"\"{versionFileName}\" doesn't exist in asset storage");
                    _downloadFromServer = false;
                }
            }
            catch (Exception e)
            {
                throw new ContentException("Unable to read remote assets settings", e);
            }
        }

        private void ReadLocaleFromFile(IFileStorage fileStorage, string localeFileName)
        {
            Log.Debug("Reading locale");
            try
            {
                if (fileStorage.StreamExists(localeFileName))
                {
                    using (var stream = fileStorage.OpenStream(localeFileName))
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            // Only the first line is kept. An empty file yields null here, the
                            // same result as a missing file.
                            _assetsLocale = reader.ReadLine();
                        }
                    }
                }
                else
                {
                    _assetsLocale = null;
                    Log.Trace($"\"{localeFileName}\" doesn't exist in asset storage");
                }
            }
            catch (Exception e)
            {
                // Clears the field before rethrowing so no partly read value is left behind.
                _assetsLocale = null;
                throw new ContentException("Unable to read " + localeFileName, e);
            }
        }
    }
}
