/*
 * Wraps an AbstractPlayer and adds volume fades that advance on each frame pulse, so play, pause,
 * resume and stop can ramp the volume instead of cutting it. InitializePlayer must run before any
 * other call: it attaches the player and subscribes to the pulse, and Deinitialize or Dispose undo
 * both. Pause and Stop fade to 0 and only then call the underlying Pause or Stop, while Play and
 * Resume start playback and fade up to 1. One fade is tracked at a time, and interrupting it
 * detaches its handlers so it can no longer change the volume or run its pending action.
 */
using System;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.AudioPlayers;
using Evtero.Utils;

namespace SYDENOR.Common.Sound
{
    public sealed class SoundPlayer : ISoundPlayer
    {
        readonly IFramePulse _pulser;

        AbstractPlayer _player;
        InterpolateIntervalAction<float> _interpolateAction;
        Action _interpolateDoneAction;
        bool _disposed;

        /// <summary>
        /// The state the player is heading toward; during a fading Stop or Pause, State still
        /// reports Playing while this already holds the target.
        /// </summary>
        PlayerState _targetState;

        public SoundPlayer(IFramePulse pulser)
        {
            _pulser = pulser;
        }

        public PlayerState State
        {
            get { return _player.State; }
        }

        public PlayerState TargetState
        {
            get { return _targetState; }
        }

        public float Volume
        {
            get { return _player.Volume; }
        }

        public bool Looping
        {
            get { return _player.Looping; }
        }

        public void InitializePlayer(AbstractPlayer player)
        {
            _player = player;
            _pulser.FramePulsate += OnUpdate;
            ValidatePlayer();
        }

        /// <summary>
        /// The fade is detached first, so nothing steps it after the player reference is cleared.
        /// </summary>
        public void Deinitialize()
        {
            InterruptInterpolateAction();
            _pulser.FramePulsate -= OnUpdate;
            _player = null;
        }

        public void Dispose()
        {
            // Guards against running Deinitialize twice.
            if (!_disposed)
            {
                Deinitialize();
                _disposed = true;
            }
        }

        public void Play(int duration = 0, bool playFromStart = false)
        {
            ValidatePlayer();
            // Already playing, for example in the middle of a fading Stop: the fade is dropped, so
            // the pending Stop never runs, and the volume ramps back to 1.
            if (_player.State == PlayerState.Playing)
            {
                InterruptInterpolateAction();
                _targetState = PlayerState.Playing;
                ChangeVolumeInternal(1, duration);
                return;
            }

            // A paused player resumes unless playFromStart asks for a fresh start through
            // _player.Play.
            if (!playFromStart && _player.State == PlayerState.Paused)
            {
                Resume(duration);
                return;
            }

            // Reached from Stopped, or from Paused with playFromStart; after a faded Stop the
            // volume is 0, so Play(300) ramps it from 0 to 1 over 300 ms.
            _targetState = PlayerState.Playing;
            _player.Play();
            ChangeVolumeInternal(1, duration);
        }

        public void Stop(int duration = 0)
        {
            if (State == PlayerState.Stopped)
            {
                return;
            }

            _targetState = PlayerState.Stopped;
            ValidatePlayer();
            InterruptInterpolateAction();
            // _player.Stop runs when the fade's Done fires, or at once if the volume is already 0
            // or the duration is not positive; for example, Stop(500) at volume 1 fades over 500
            // ms and then stops.
            ChangeVolumeInternal(0, duration, _player.Stop);
        }

        public void Pause(int duration = 0)
        {
            // Only a playing player pauses; a player in a fading Stop still counts as Playing, so
            // Pause replaces that Stop with a Pause.
            if (State != PlayerState.Playing)
            {
                return;
            }

            _targetState = PlayerState.Paused;
            ValidatePlayer();

            InterruptInterpolateAction();
            ChangeVolumeInternal(0, duration, _player.Pause);
        }

        public void Resume(int duration = 0)
        {
            // Resuming while playing just cancels any fade-out and restores volume 1, like the
            // first branch of Play.
            if (State == PlayerState.Playing)
            {
                InterruptInterpolateAction();
                _targetState = PlayerState.Playing;
                ChangeVolumeInternal(1, duration);
                return;
            }

            // A stopped player is not resumed; Play is the way to start it.
            if (State != PlayerState.Paused)
            {
                return;
            }

            _targetState = PlayerState.Playing;
            ValidatePlayer();
            InterruptInterpolateAction();
            _player.Resume();
            ChangeVolumeInternal(1, duration);
        }

        /// <summary>
        /// Fades to any volume with no completion action and without touching the target state.
        /// </summary>
        public void ChangeVolume(float volume, int duration = 0)
        {
            ChangeVolumeInternal(volume, duration);
        }

        public bool EqualsPlayer(AbstractPlayer player)
        {
            return _player == player;
        }

        /// <summary>
        /// Steps the active fade by the pulse's frame time; a finished fade is left in place until
        /// replaced.
        /// </summary>
        void OnUpdate(float time)
        {
            if (_interpolateAction != null && !_interpolateAction.IsDone)
            {
                _interpolateAction.Step(time);
            }
        }

        void ValidatePlayer()
        {
            // Throws ArgumentNullException both for a missing player and for one whose State is
            // Disposed.
            if (_player == null || _player.State == PlayerState.Disposed)
            {
                throw new ArgumentNullException("Sound player can't be 'null' or 'Disposed'");
            }
        }

        void InterruptInterpolateAction()
        {
            // Only unfinished fades are detached; a finished fade has nothing left to cancel.
            if (_interpolateAction != null && !_interpolateAction.IsDone)
            {
                FinishInterpolateAction();
            }
        }

        void FinishInterpolateAction()
        {
            if (_interpolateAction == null)
            {
                return;
            }

            // Removing ValueChange and Done here keeps a dropped fade from setting the volume or
            // running its completion, such as stopping the player.
            _interpolateAction.ValueChange -= OnVolumeChange;

            if (_interpolateDoneAction != null)
            {
                _interpolateAction.Done -= _interpolateDoneAction;
                _interpolateDoneAction = null;
            }

            _interpolateAction = null;
        }

        InterpolateIntervalAction<float> CreateFadeAction(float startValue, float endValue, int duration)
        {
            // Interpolates linearly from startValue to endValue over duration milliseconds; Begin
            // starts it, and OnUpdate supplies the steps.
            var interpolateAction = new InterpolateIntervalAction<float>
            {
                DurationInMilliseconds = duration,
                InterpolateFunction = MathHelper.LinearFloatInterpolationDelegate,
                StartValue = startValue,
                EndValue = endValue,
            };
            interpolateAction.ValueChange += OnVolumeChange;
            interpolateAction.Begin();

            return interpolateAction;
        }

        void OnVolumeChange(float volume)
        {
            _player.Volume = volume;
        }

        void ChangeVolumeInternal(float volume, int duration, Action onDone = null)
        {
            ValidatePlayer();
            // Exact float comparison: when the volume already equals the target, no fade starts
            // and onDone runs at once.
            if (volume == Volume)
            {
                onDone?.Invoke();
                return;
            }

            if (duration > 0)
            {
                // Starts from the player's current volume, so an interrupted fade continues from
                // wherever it was cut off.
                _interpolateAction = CreateFadeAction(_player.Volume, volume, duration);
                if (onDone != null)
                {
                    _interpolateDoneAction = () =>
                    {
                        // Detaches the fade before running onDone, so the completion clears its
                        // own handlers first.
                        FinishInterpolateAction();
                        onDone();
                    };
                    _interpolateAction.Done += _interpolateDoneAction;
                }
            }
            else
            {
                // A zero or negative duration sets the volume directly and runs onDone
                // synchronously.
                OnVolumeChange(volume);
                onDone?.Invoke();
            }
        }
    }
}
