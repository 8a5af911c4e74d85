/*
 * Drives a player through Stopped, Playing, Paused and Disposed. Subclasses implement Rewind to
 * restart output from the beginning, and call OnEndReached when their data runs out. Play from
 * Stopped rewinds before switching to Playing, while Play or Resume from Paused simply continues.
 * Dispose marks the player Disposed before running the subclass hook.
 */
using System;

namespace Evtero.AudioPlayers
{
    public abstract class AbstractPlayer : IDisposable
    {
        private PlayerState _state = PlayerState.Stopped;

        public event Action PlayingFinished;

        public PlayerState State
        {
            get { return _state; }
        }

        public float Volume { get; set; } = 1f;

        public bool Looping { get; set; }

        public void Play()
        {
            // Once disposed, the player ignores Play, and a second Play while already playing does
            // nothing.
            if (_state == PlayerState.Disposed || _state == PlayerState.Playing)
                return;
            // Rewind runs while the state is still Stopped, so a subclass loop started here must
            // not treat Stopped as a finished run.
            if (_state == PlayerState.Stopped)
                Rewind();
            _state = PlayerState.Playing;
        }

        public void Pause()
        {
            if (_state == PlayerState.Playing)
                _state = PlayerState.Paused;
        }

        public void Resume()
        {
            if (_state == PlayerState.Paused)
                _state = PlayerState.Playing;
        }

        public void Stop()
        {
            if (_state == PlayerState.Playing || _state == PlayerState.Paused)
                _state = PlayerState.Stopped;
        }

        protected abstract void Rewind();

        /// <summary>
        /// Calls arriving after a Stop, Pause or Dispose are ignored. When looping, it rewinds and
        /// stays Playing without raising PlayingFinished. Otherwise it stops first, so handlers
        /// observe State as Stopped.
        /// </summary>
        protected void OnEndReached()
        {
            if (_state != PlayerState.Playing)
                return;
            if (Looping)
            {
                Rewind();
                return;
            }
            _state = PlayerState.Stopped;
            if (PlayingFinished != null)
                PlayingFinished();
        }

        public void Dispose()
        {
            if (_state == PlayerState.Disposed)
                return;
            // The state is set before Dispose(true) so subclass background loops polling State see
            // Disposed and exit.
            _state = PlayerState.Disposed;
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
