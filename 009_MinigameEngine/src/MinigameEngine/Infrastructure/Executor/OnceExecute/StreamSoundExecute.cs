/*
 * Plays a streaming sound and reports done when playback first finishes. The executor owns the
 * player and disposes it along with its decoder.
 */
using Evtero.AudioPlayers;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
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
            // With looping, playback restarts after each finish, but only the first finish raises
            // Done because of the guard in OnDone.
            OnDone();
            if (_loop)
            {
                _player.Play();
            }
        }

        public override void Dispose()
        {
            _player.PlayingFinished -= OnPlayingFinished;
            // The player is disposed first, then its decoder if one exists.
            _player.Dispose();
            if (_player.Decoder != null)
            {
                _player.Decoder.Dispose();
            }
            base.Dispose();
        }
    }
}
