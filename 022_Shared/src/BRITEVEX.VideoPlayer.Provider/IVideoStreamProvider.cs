/*
 * Source of a video: its URL and an async, cancellable way to open its stream.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.VideoPlayer.Provider
{
    public interface IVideoStreamProvider
    {
        string VideoUrl { get; }

        Task<Stream> GetVideoStream(CancellationToken stopToken);
    }
}
