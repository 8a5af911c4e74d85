using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Audio;
using Evtero.Threading;

namespace Evtero.AudioPlayers
{
    /// <summary>
    /// Plays a short sound held whole in memory (a SoundResource): once playing, it takes a voice of the audio device,
    /// submits all of the sound and waits out its playing time (a pause holds the time). The end of the sound is told
    /// on the game thread (PlayingFinished, or a new loop). Without a sound it plays nothing.
    /// </summary>
    public class SoundPlayer : AbstractPlayer
    {
        private readonly AudioSupport _audioSupport;
        private readonly IThreadEnvironment _gameThread;
        private readonly SoundResource _sound;
        private CancellationTokenSource _run;

        public SoundPlayer(IPlatform platform, SoundResource sound)
        {
            _audioSupport = AudioSupport.Of(platform);
            _gameThread = platform.GameThreadEnvironment;
            _sound = sound;
        }

        protected override void Rewind()
        {
            if (_sound == null)
                return;
            if (_run != null)
                _run.Cancel();
            _run = new CancellationTokenSource();
            Run(_run.Token);
        }

        private async void Run(CancellationToken token)
        {
            var step = TimeSpan.FromMilliseconds(10);
            var left = TimeSpan.FromSeconds(_sound.Duration);
            bool started = false;
            Voice voice = null;
            try
            {
                while (!token.IsCancellationRequested)
                {
                    var state = State;
                    if (state == PlayerState.Disposed || (state == PlayerState.Stopped && started))
                        return;
                    // Play rewinds (starting this run) just before it marks the player as playing
                    if (state == PlayerState.Playing)
                    {
                        if (!started)
                        {
                            started = true;
                            voice = _audioSupport.VoiceManager.Acquire(_sound.Format);
                            voice.Submit(_sound.Data, _sound.Data.Length);
                        }
                        if (left <= TimeSpan.Zero)
                            break;
                        left -= step;
                    }
                    await Task.Delay(step).ConfigureAwait(false);
                }
            }
            finally
            {
                _audioSupport.VoiceManager.Release(voice);
            }
            if (!token.IsCancellationRequested)
                await OnGameThread(OnEndReached).ConfigureAwait(false);
        }

        private Task OnGameThread(Action action)
        {
            if (_gameThread == null)
            {
                action();
                return Task.CompletedTask;
            }
            return _gameThread.MarshalAsync(action);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _run != null)
                _run.Cancel();
            base.Dispose(disposing);
        }
    }
}
