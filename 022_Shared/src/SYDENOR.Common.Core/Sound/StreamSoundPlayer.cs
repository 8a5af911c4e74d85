/*
 * Loads an audio resource by URL through IWebLoader, copies it fully into memory, and builds a
 * StreamingPlayer with a decoder over that buffer. Initialize must return true before Play, Pause,
 * Resume, Stop or Dispose are used, since they call _player directly. Dispose cancels the token
 * that the load and both cancellation checks in Initialize watch. PlayFinished relays the player's
 * PlayingFinished while subscribed between Play and Stop.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Audio;
using Evtero.AudioPlayers;
using Evtero.Ext;
using Evtero.Media;
using SYDENOR.Common.Network;
using XLog;

namespace SYDENOR.Common.Sound
{
    public class StreamSoundPlayer : IStreamSoundPlayer
    {
        static readonly Logger Log = LogManager.Default.GetLogger(nameof(StreamSoundPlayer));

        readonly Game _game;
        readonly IWebLoader _webLoader;
        /// <summary>
        /// Created per instance and cancelled only by Dispose; the caller's token in the provider
        /// is not linked to it.
        /// </summary>
        readonly CancellationTokenSource _cancellationTokenSource;

        StreamingPlayer _player;

        public event Action PlayFinished = () => { };

        internal StreamSoundPlayer(Game game, IWebLoader webLoader, string url)
        {
            _game = game;
            _webLoader = webLoader;
            Url = url;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public string Url { get; }

        public void Play(bool looping = false)
        {
            // Each call adds another PlayingFinished subscription, and each Stop removes one.
            _player.Looping = looping;
            _player.PlayingFinished += RisePlayingFinishedEvent;
            _player.Play();
        }

        public void Pause()
        {
            _player.Pause();
        }

        public void Resume()
        {
            _player.Resume();
        }

        public void Stop()
        {
            _player.PlayingFinished -= RisePlayingFinishedEvent;
            _player.Stop();
        }

        public void Dispose()
        {
            // Stops the player, disposes the decoder and then the player, and then cancels the
            // token so an Initialize still awaiting the loader returns false.
            _player.Stop();
            _player.Decoder.DisposeIfNotNull();
            _player.DisposeIfNotNull();
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
        }

        internal async Task<bool> Initialize()
        {
            if (string.IsNullOrEmpty(Url))
            {
                Log.Info("URL is empty");
                return false;
            }

            Log.Info("Start load audio stream " + Url);
            // The loader may return null; that check comes after the cancellation check.
            var stream = await _webLoader.LoadInQueue(Url, _cancellationTokenSource.Token);

            // Checked after the await because Dispose may have run in the meantime; any stream
            // received is disposed.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                Log.Info("Loading cancelled");
                stream?.Dispose();
                return false;
            }

            if (stream == null)
            {
                Log.Error("Stream is null");
                return false;
            }

            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                // The whole response is buffered in memory and rewound to position 0 so the
                // decoder reads from the start.
                await stream.CopyToAsync(memoryStream);
                memoryStream.Position = 0;
            }
            catch (Exception ex)
            {
                // A failed copy disposes the partial buffer and reports false; the source stream
                // is disposed in finally on every path.
                Log.Error("Exception while creating MemoryStream, possibly user changed network, message -> " + ex.Message);
                memoryStream.DisposeIfNotNull();
                return false;
            }
            finally
            {
                stream.Dispose();
            }

            if (_cancellationTokenSource.IsCancellationRequested)
            {
                Log.Error("Stream reading cancelled");
                memoryStream.Dispose();
                return false;
            }

            // The player is created before the decoder is known, so a failed decode leaves _player
            // set but without a decoder.
            _player = new StreamingPlayer(_game.AudioSupport, _game.Platform.GameThreadEnvironment, 3, 48000);

            // On success the memory stream stays open and is handed to the decoder.
            IAudioDecoder decoder = _game.MediaProviders.GetProvider<IAudioDecoderProvider>().GetAudioDecoder(memoryStream);
            if (decoder == null)
            {
                Log.Error("Can't decode audio'");
                memoryStream.Dispose();
                return false;
            }

            _player.Decoder = decoder;
            return true;
        }

        void RisePlayingFinishedEvent()
        {
            PlayFinished();
        }
    }
}
