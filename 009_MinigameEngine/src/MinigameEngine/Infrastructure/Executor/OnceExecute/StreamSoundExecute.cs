using Evtero.AudioPlayers;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    /// <summary>
    /// Plays a streamed sound; done when the sound has been heard to its end. A looping one is done after its first
    /// run and goes on playing until disposed. A shared one (SharedArea) keeps playing over the next rounds: starting
    /// it again while it plays does not restart it.
    /// </summary>
    public class StreamSoundExecute : BaseOnceExecute
    {
        private readonly StreamingPlayer _player;
        private readonly bool _loop;

        public StreamSoundExecute(StreamingPlayer player, bool loop, bool isInitial)
            : base(isInitial)
        {
            _player = player;
            _loop = loop;
            _player.PlayingFinished += OnPlayingFinished;
        }

        protected override void StartCore()
        {
            _player.Play();
        }

        private void OnPlayingFinished()
        {
            OnDone();
            if (_loop)
            {
                _player.Play();
            }
        }

        public override void Dispose()
        {
            _player.PlayingFinished -= OnPlayingFinished;
            _player.Dispose();
            if (_player.Decoder != null)
            {
                _player.Decoder.Dispose();
            }
            base.Dispose();
        }
    }
}
