/*
 * Wraps one AbstractPlayer and fades its volume through an InterpolateIntervalAction advanced on
 * every frame pulse. Play, Stop and Pause set a target state first. Stop and Pause finish their
 * real transition only when the fade ends, so State can read Play while TargetState already says
 * Pause or Stop. Starting a new transition drops any running fade, together with its pending stop
 * or pause.
 */
using System;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.AudioPlayers;
using Evtero.Utils;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core
{
    public sealed class SoundPlayer : IDisposable
    {
        private readonly IFramePulse _pulser;

        private AbstractPlayer _player;
        /// <summary>
        /// The fade in progress, or null. OnUpdate advances only this instance.
        /// </summary>
        private InterpolateIntervalAction<float> _action;

        private bool _disposed =false;
        /// <summary>
        /// The state the last Play, Stop or Pause is heading to. The player's own State reaches it
        /// only after the fade.
        /// </summary>
        private PlayerState _targetState;
        
        public SoundPlayer(IFramePulse pulser)
        {
            _pulser = pulser;
            // Subscribes on construction; Dispose must run to release this handler.
            _pulser.FramePulsate += OnUpdate;
        }

        public bool IsSoundLooping=> _player.Looping;
        public PlayerState State => _player.State;

        public PlayerState TargetState => _targetState;
        
        public float Volume => _player.Volume;


        /// <summary>
        /// Throws at once if the player is null or already destroyed.
        /// </summary>
        public void SetPlayer(AbstractPlayer player)
        {
            _player = player;
            ValidatePlayer();
        }

        /// <summary>
        /// Three paths: already playing cancels any fade (and its pending pause or stop) and fades
        /// back to full; paused without playFromStart resumes; otherwise playback starts over. Each
        /// fades from the current volume to 1 over duration ms, or jumps to 1 when duration is 0.
        /// </summary>
        public void Play(bool isLooped = false, int duration = 0, bool playFromStart = false)
        {
            ValidatePlayer();
            _targetState = PlayerState.Play;
            
            if (_player.State == PlayerState.Play)
            {
                InterruptInterpolateAction();
                ChangeVolumeInternal(1f, duration);
                return;
            }

            if (!playFromStart && _player.State == PlayerState.Pause)
            {
                _player.Looping = isLooped;
                _player.Resume();
                ChangeVolumeInternal(1, duration);
                return;
            }
     
            _player.Looping = isLooped;
            _player.Play();
            ChangeVolumeInternal(1, duration);
        }

        /// <summary>
        /// Has no effect once stopped. The underlying Stop runs only when the fade to 0 completes,
        /// or at once when duration is not positive.
        /// </summary>
        public void Stop(int duration = 0)
        {
            if (State == PlayerState.Stop)
            {
                return;
            }
            
            _targetState = PlayerState.Stop;
            ValidatePlayer();
            InterruptInterpolateAction();
            ChangeVolumeInternal(0, duration, _player.Stop);
        }

        /// <summary>
        /// Only a playing track can be paused. A track fading out is still in the Play state, so a
        /// second Pause restarts the fade from the current volume.
        /// </summary>
        public void Pause(int duration =0)
        {
            if (State != PlayerState.Play)
            {
                return;
            }
            _targetState = PlayerState.Pause;
            ValidatePlayer();
            InterruptInterpolateAction();
            ChangeVolumeInternal(0, duration, _player.Pause);
        }

        /// <summary>
        /// Leaves the target state unchanged and attaches no completion step.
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
        /// A second call does nothing. It releases references but does not stop the underlying
        /// player.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                _pulser.FramePulsate -= OnUpdate;
                if (_action != null)
                {
                    _action.ValueChange -= OnVolumeChange;
                }

                _player = null;
                _action = null;
                _disposed = true;
            }
        }

        /// <summary>
        /// Steps the fade with the frame's time until the action reports done.
        /// </summary>
        private void OnUpdate(float time)
        {
            var notNeedInterpolate = _action != null && _action.IsDone == false;
            if (notNeedInterpolate)
            {
                _action.Step(time);
            }
        }

        /// <summary>
        /// A destroyed player is rejected just like a null one, both with ArgumentNullException.
        /// </summary>
        private void ValidatePlayer()
        {
            if (_player == null || _player.State == PlayerState.Destroyed)
            {
                throw new ArgumentNullException($"Sound player can't be 'null' or 'Disposed'");
            }
        }

        /// <summary>
        /// Unhooking the volume handler keeps the dropped fade from touching the player, and its
        /// Done handler never fires because OnUpdate no longer steps it.
        /// </summary>
        private void InterruptInterpolateAction()
        {
            if (_action != null && _action.IsDone == false)
            {
                var action = _action;
                _action = null;
                action.ValueChange -= OnVolumeChange;
            }
        }

        /// <summary>
        /// Linear ramp; for example, from 1 to 0 over 3000 ms, the volume is about 0.5 at 1500 ms.
        /// </summary>
        private InterpolateIntervalAction<float> CreateFadeAction(float startValue, float endValue, int duration)
        {
            var action = new InterpolateIntervalAction<float>()
            {
                InterpolateFunction = MathHelper.LinearFloatInterpolationDelegate,
                DurationInMilliseconds = duration,
                StartValue = startValue,
                EndValue = endValue
            };
            
            action.ValueChange += OnVolumeChange;
            action.Begin();
            return action;
        }
        private void OnVolumeChange(float volume)
        {
            _player.Volume = volume;
        }

        
        /// <summary>
        /// Positive durations fade and run onDone after the fade, first clearing _action so later
        /// calls start clean. Zero or negative durations set the volume and call onDone
        /// synchronously.
        /// </summary>
        private void ChangeVolumeInternal(float volume, int duration,Action onDone =null)
        {
            ValidatePlayer();
            if (duration > 0)
            {
                _action = CreateFadeAction(_player.Volume, volume, duration);
               
                if (onDone != null)
                {
                    
                    // Declared before being assigned so the lambda can unsubscribe itself from
                    // Done.
                    Action onDoneAction = null;
                    onDoneAction = () =>
                    {
                        _action.Done -= onDoneAction;
                        _action.ValueChange -= OnVolumeChange;
                        _action = null;
                        onDone.Invoke();
                    };
                    
                    _action.Done += onDoneAction;
                }
                return;
            }
           
            OnVolumeChange(volume);
            if (onDone != null)
            {
                onDone.Invoke();
            }
        }
    }
}
