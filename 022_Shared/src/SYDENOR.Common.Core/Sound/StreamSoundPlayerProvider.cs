/*
 * Creates one StreamSoundPlayer per request and returns it only after it loads; a failed load or a
 * cancelled token yields a NullStreamSoundPlayer for the same URL instead of null.
 */
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Network;
using XLog;

namespace SYDENOR.Common.Sound
{
    public class StreamSoundPlayerProvider : IStreamSoundPlayerProvider
    {
        static readonly Logger Log = LogManager.Default.GetLogger(nameof(StreamSoundPlayerProvider));

        readonly Game _game;
        readonly IWebLoader _webLoader;

        public StreamSoundPlayerProvider(Game game, IWebLoader webLoader)
        {
            _game = game;
            _webLoader = webLoader;
        }

        public async Task<IStreamSoundPlayer> GetPlayer(string url, CancellationToken token)
        {
            var player = new StreamSoundPlayer(_game, _webLoader, url);
            Log.Info("Try load sound " + url);
            if (!await player.Initialize())
            {
                Log.Info("Failed to load");
                return new NullStreamSoundPlayer(url);
            }

            // The caller's token is not passed into Initialize, so loading runs to its end and
            // cancellation is seen only here, after which the loaded player is disposed.
            if (token.IsCancellationRequested)
            {
                Log.Info("Loading cancelled");
                player.Dispose();
                return new NullStreamSoundPlayer(url);
            }

            return player;
        }
    }
}
