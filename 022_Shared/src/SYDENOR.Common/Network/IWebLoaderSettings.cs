/*
 * Exposes the ParallelDownloadsAmount setting as a read-only integer.
 */
namespace SYDENOR.Common.Network
{
    public interface IWebLoaderSettings
    {
        int ParallelDownloadsAmount { get; }
    }
}
