/*
 * Builds a reel sound model with two alternative spin sounds and switches between them each time
 * the reels stop. The created model is kept in a field so the SlotsStoped handler can reach it.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Sound;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
    public class NSoundsReelSoundModelComponent : ReelSoundModelComponent
    {
        const int Count = 2;
        const string SpinSoundNamePattern = "reels_spin_{0}";
        NSoundsReelSoundModel _regularSpinSoundModel;

        protected override IReelSoundModel CreateRegularSpinSoundModel(SceneObject soundScene)
        {
            var reelStopSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, "spin_stop");
            var spinSounds = new BaseSoundSceneObject[Count];
            // With Count = 2 this loads reels_spin_0 and reels_spin_1.
            for (var i = 0; i < Count; i++)
                spinSounds[i] = GetSoundByName(soundScene, string.Format(SpinSoundNamePattern, i));
            var winSound = GetWinSound(soundScene);
            var anticipatorSounds = GetAnticipatorSounds(soundScene);
            var speedUpSound = GetSpeedUpSound(soundScene);
            return _regularSpinSoundModel = new NSoundsReelSoundModel(reelStopSounds, spinSounds, winSound, anticipatorSounds, speedUpSound);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The subscription made here is removed in OnStop, so the handler is only active
            // between start and stop.
            GameEnvironment.ReelEngine.SlotsStoped += OnSlotStoped;
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.SlotsStoped -= OnSlotStoped;
            base.OnStop();
        }

        void OnSlotStoped()
        {
            // This relies on CreateRegularSpinSoundModel having already run; until then the field
            // is unset.
            _regularSpinSoundModel.SwitchSound();
        }
    }
}
