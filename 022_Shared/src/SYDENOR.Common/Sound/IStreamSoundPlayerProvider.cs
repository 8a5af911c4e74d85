/*
 * Supplies a stream sound player for a URL asynchronously; the call can be cancelled with a token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Sound
{
    public interface IStreamSoundPlayerProvider
    {
        Task<IStreamSoundPlayer> GetPlayer(string url, CancellationToken token);
    }
}
