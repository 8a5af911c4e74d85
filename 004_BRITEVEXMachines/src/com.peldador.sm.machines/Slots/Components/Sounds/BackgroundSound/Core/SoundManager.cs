/*
 * Owns two SoundPlayer wrappers so the background track can be swapped when the game state
 * changes. The presenter picks the audio player for an Identifier; on a change, the wrappers trade
 * places and the old one is stopped. Lock and Unlock pause the current player and remember, per
 * key, whether it should resume.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.AudioPlayers;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Abstract;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core
{
    public sealed class SoundManager : IDisposable
    {
        private readonly ISoundPresenter  _presenter;

        private SoundPlayer _previousSoundPlayer;
        private SoundPlayer _currentSoundPlayer;

        public SoundPlayer Player => _currentSoundPlayer;

        /// <summary>
        /// Per lock key: true when that lock paused a track that was meant to keep playing. Unlock
        /// sets the entry to false rather than removing it.
        /// </summary>
        private Dictionary<string, bool> _shouldRestoreSound = new Dictionary<string, bool>();
        
        public SoundManager(ISoundPresenter presenter,  IFramePulse  pulser)
        {
            _presenter = presenter;

            _previousSoundPlayer = new SoundPlayer(pulser);
            _currentSoundPlayer =  new SoundPlayer(pulser);
        }

        /// <summary>
        /// Both wrappers point at the same player at first, so the first TrySwichSoundPlayer
        /// compares against it.
        /// </summary>
        public void Initialize(Identifier identifier , SpinResponseEx response)
        {
            var player = _presenter.GetPlayer(identifier, response);
            _currentSoundPlayer.SetPlayer(player);
            _previousSoundPlayer.SetPlayer(player);
        }

        /// <summary>
        /// The stale previous wrapper is stopped at once, the wrappers swap, the freed one takes
        /// the new player, and the former current one fades out over durationStopPreviosSound.
        /// Returns false, changing nothing, when the presenter gives back the player already in
        /// use.
        /// </summary>
        public bool TrySwichSoundPlayer(Identifier identifier , SpinResponseEx response, int durationStopPreviosSound =0 )
        {
            var newPlayer = _presenter.GetPlayer(identifier, response);
            if (!_currentSoundPlayer.EqualsPlayer(newPlayer))
            {
                _previousSoundPlayer.Stop(0);
                var buff = _previousSoundPlayer;
                _previousSoundPlayer = _currentSoundPlayer;
                _currentSoundPlayer  = buff;
                _currentSoundPlayer.SetPlayer(newPlayer);
                _previousSoundPlayer.Stop(durationStopPreviosSound);
                return true;
            }

            return false;
        }

       
        public void Dispose()
        {
            _previousSoundPlayer.Dispose();
            _currentSoundPlayer.Dispose();
        }

        /// <summary>
        /// Acts only while the player is audibly playing. A track already fading toward Stop is
        /// stopped at once and records nothing. Otherwise it records whether the target was Play
        /// (false while fading to a pause) and pauses immediately.
        /// </summary>
        public void Lock(string key)
        {
            if (Player.State == PlayerState.Play)
            {
                if (Player.TargetState == PlayerState.Stop)
                {
                    Player.Stop(0);
                    return;
                }

                _shouldRestoreSound[key] = Player.TargetState == PlayerState.Play;
                Player.Pause(0);
            }
        }

        /// <summary>
        /// Resumes only if this key had recorded true and no other key still holds true. For
        /// example, A locks while playing (true) and the track pauses; B then locks but records
        /// nothing because the state is Pause. Unlocking B does nothing, and unlocking A resumes
        /// instantly at full volume.
        /// </summary>
        public void Unlock(string key)
        {
            var lastValue = _shouldRestoreSound.ContainsKey(key) ? _shouldRestoreSound[key] : false;
            _shouldRestoreSound[key] = false;
            if (lastValue  && !_shouldRestoreSound.ContainsValue(true) )
            {
                Player.Play(Player.IsSoundLooping,0,false);
            }
        }
    }
}
