/*
 * Supplies remote resource settings from dynamic config. Each property reads its key on every
 * access, so config updates are seen without rebuilding this object.
 */
using DynamicConfig;
using BRITEVEX.RemoteResourcesExtensions;

namespace BRITEVEX.Shared.Settings
{
    public class RemoteResourcesSettings : IRemoteResourcesSettings
    {
        private readonly IDynamicConfig _dynamicConfig;

        public RemoteResourcesSettings(IDynamicConfig dynamicConfig)
        {
            _dynamicConfig = dynamicConfig;
        }

        public bool IsNeedToSkipZipHeaderVerification
        {
            get { return _dynamicConfig.Get<bool>("remote_resources:skip_zip_header_verification"); }
        }

        public string AssetsCacheId
        {
            get { return _dynamicConfig.Get<string>("other:assets_cache_id"); }
        }

        public int DefaultTagDownloadTimeoutSec
        {
            get { return _dynamicConfig.Get<int>("remote_resources:default_tag_download_timeout_sec"); }
        }

        public string RemoteResourceDefinitionsPath
        {
            get { return _dynamicConfig.Get<string>("stage_data:remote_resource_definitions_path"); }
        }
    }
}
