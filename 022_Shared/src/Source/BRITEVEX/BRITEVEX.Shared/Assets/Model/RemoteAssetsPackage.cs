/*
 * Describes one downloadable asset package: the inherited location and progress fields plus a
 * version string. Clone gives a shallow copy; CopyTo writes Url, BundleId, FileName, Offset, Size
 * and Version onto another instance.
 */
using System;
using RemoteResources;

namespace BRITEVEX.Shared.Assets.Model
{
    public class RemoteAssetsPackage : RemoteResource<string>, ICanClone<RemoteAssetsPackage>
    {
        public string Version;

        public RemoteAssetsPackage Clone()
        {
            return (RemoteAssetsPackage)MemberwiseClone();
        }

        public void CopyTo(RemoteAssetsPackage other)
        {
            other.Url = Url;
            other.BundleId = BundleId;
            other.FileName = FileName;
            other.Offset = Offset;
            other.Size = Size;
            other.Version = Version;
        }
    }
}
