using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.VideoPlayer.Provider
{
    // Gives a regular video player the stream of its video (downloaded or cached), and the video's address for the logs.
    public interface IVideoStreamProvider
    {
        string VideoUrl { get; }

        Task<Stream> GetVideoStream(CancellationToken stopToken);
    }
}
