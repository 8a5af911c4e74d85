/*
 * Plays a sound node once, on the first update. Depending on its flags, the action either finishes
 * at once or waits until the player reports that the sound has finished. The node comes from a
 * factory on that first update, not at construction. The started and finished flags drive both the
 * value Update returns and whether End stops a sound that is still playing.
 */
using System;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.AudioPlayers;
using Evtero.Scene.V3;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public class PlaySoundOnceAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PlaySoundOnceAction));

        private readonly Func<SoundPlayerNode> _baseSoundNodeSource;
        private readonly bool _waitForSoundEnd;
        private readonly bool _stopOnActionEnd;

        private SoundPlayerNode _baseSoundNode;
        private bool _isSoundStarted;
        private bool _isSoundFinished;

        public PlaySoundOnceAction(Func<SoundPlayerNode> baseSoundSource, bool waitForSoundEnd = true, bool stopOnActionEnd = true)
        {
            // Only the factory is checked here. A null node is caught later, on the first update.
            if (baseSoundSource == null)
                throw new InvalidOperationException("PlaySoundOnceAction - SoundPlayerSceneObjectSourceFunc is null.");

            _baseSoundNodeSource = baseSoundSource;
            _waitForSoundEnd = waitForSoundEnd;
            _stopOnActionEnd = stopOnActionEnd;
        }

        public override void End()
        {
            base.End();

            // Stops only a sound that this action started and that has not yet finished.
            if (_stopOnActionEnd && _isSoundStarted && !_isSoundFinished)
                StopSound();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            // Only the first update starts playback. Later updates just report whether the sound
            // has finished.
            if (!_isSoundStarted)
            {
                _baseSoundNode = _baseSoundNodeSource.Invoke();
                if (_baseSoundNode == null)
                    throw new InvalidOperationException("PlaySoundOnceAction - SoundPlayerSceneObject is null.");
                PlaySound();
                // Without waiting, the action completes on the same update that started the sound.
                if (!_waitForSoundEnd)
                    _isSoundFinished = true;
                _isSoundStarted = true;
            }

            return _isSoundFinished;
        }

        private void PlaySound()
        {
            // If the player is not Stopped, this action neither starts nor stops it and counts as
            // finished immediately.
            if (_baseSoundNode.Player.State != PlayerState.Stopped)
            {
                _isSoundFinished = true;
                return;
            }

            // Subscribing before Play lets a natural end call StopSound, which sets the flag that
            // Update returns. If Play reports failure, StopSound runs at once so the action does
            // not wait indefinitely.
            _baseSoundNode.Player.PlayingFinished += StopSound;
            if (!_baseSoundNode.Play())
            {
                StopSound();
            }
        }

        private void StopSound()
        {
            // Handles both natural completion and forced stops, and detaches itself from
            // PlayingFinished each time.
            _isSoundFinished = true;

            _baseSoundNode.Player.PlayingFinished -= StopSound;
            _baseSoundNode.Stop();
        }
    }
}
