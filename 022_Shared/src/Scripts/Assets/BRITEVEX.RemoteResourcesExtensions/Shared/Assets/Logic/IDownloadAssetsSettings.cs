/*
 * Pairs a writable server-download switch with a read-only remote asset Version.
 */
using System;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public interface IDownloadAssetsSettings
    {
        bool DownloadFromServer { get; set; }
        Version RemoteAssetsVersion { get; }
    }
}
