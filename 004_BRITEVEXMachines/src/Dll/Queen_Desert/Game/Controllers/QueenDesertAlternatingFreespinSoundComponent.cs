/*
 * Plays one of two alternating background sounds while the reels spin during free spins or
 * autospins. The sound starts when reel 0 accelerates and stops when the last reel stops. The
 * index then advances, so the next spin plays the other sound. The sounds are looked up once in
 * OnInitialize, the reel-engine handlers are attached in OnStart, and they are detached in OnStop.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game277
{
    class QueenDesertAlternatingFreeSpinSoundComponent : SlotComponentBase
    {
        private int _currentSoundIndex;
        private List<BaseSoundSceneObject> _bgSounds;
        private const int FreeSpinSoundsCount = 2;

        private int CurrentSoundIndex
        {
            get { return _currentSoundIndex; }
            // Wraps to 0 past the last list index, so with two sounds 1 + 1 = 2 becomes 0. The
            // setter reads _bgSounds, so it can only be assigned after the list exists.
            set
            {
                _currentSoundIndex = value;
                if (_currentSoundIndex > _bgSounds.Count - 1) _currentSoundIndex = 0;
            }
        }

        protected override void OnInitialize()
        {
            _bgSounds = new List<BaseSoundSceneObject>();
            for (int iasd = 0; iasd < FreeSpinSoundsCount; iasd++)
            {
                // Takes the first component of the scene object with id reels_free_spin_0 or
                // reels_free_spin_1 and casts it to a sound.
                _bgSounds.Add((BaseSoundSceneObject)GameEnvironment.RootScene.FindById<SceneObject>(string.Format("reels_free_spin_{0}", iasd)).Components.All[0]);
                _bgSounds[iasd].Loop = false;
            }
            CurrentSoundIndex = 0;
        }
        
        protected override void OnStart()
        {
            GameEnvironment.ReelEngine.ReelAccelerated += StartBgSound;
            GameEnvironment.ReelEngine.ReelStoped += StopBgSound;
        }

        private void StopBgSound(int obj)
        {
            // The stop and advance are not limited to free spins or autospins, so the index moves
            // on every spin that reaches the last reel.
            if (obj == GameEnvironment.ReelConfig.ReelCount - 1)
            {
                _bgSounds[CurrentSoundIndex].Stop();
                CurrentSoundIndex += 1;
            }
        }

        private void StartBgSound(int obj)
        {
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                if (obj == 0)
                {
                    _bgSounds[CurrentSoundIndex].Play();
                }
            }
        }

        protected override void OnStop()
        { 
            GameEnvironment.ReelEngine.ReelAccelerated -= StartBgSound; 
            GameEnvironment.ReelEngine.ReelStoped -= StopBgSound;
        }
    }
}
