// RemoteResources.PortableExtensions held the portable-profile (PCL) helpers for what that profile lacked; on net10.0
// the framework has them all, so the namespace stays empty and only keeps RemoteResourceDownloader's import valid.
namespace RemoteResources.PortableExtensions
{
}
