/*
 * Declares async loading of a URL into a stream, either directly or through a queue; each call is
 * cancellable, and the token defaults to CancellationToken.None.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Network
{
    public interface IWebLoader
    {
        Task<Stream> Load(string url, CancellationToken cancellationToken = default(CancellationToken));

        Task<Stream> LoadInQueue(string url, CancellationToken cancellationToken = default(CancellationToken));
    }
}
