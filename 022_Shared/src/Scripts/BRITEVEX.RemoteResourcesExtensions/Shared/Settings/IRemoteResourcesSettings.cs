/*
 * Read-only settings for remote resources: a zip header check switch, a cache id, a per-tag
 * timeout in seconds and a definitions path.
 */
namespace BRITEVEX.RemoteResourcesExtensions
{
    public interface IRemoteResourcesSettings
    {
        /// <summary>
        /// Гарантирует старый способ определения докачки
        /// </summary>
        bool IsNeedToSkipZipHeaderVerification { get; }
        
        string AssetsCacheId { get; }
        int DefaultTagDownloadTimeoutSec { get; }
        string RemoteResourceDefinitionsPath { get; }
    }
}
