/*
 * Lowers the background music while an additional free-spins round begins. It then restores the
 * music when that state is exited. The handlers are attached to BeginFreeSpins in OnStart and
 * detached in OnStop, both after the base call.
 */
using SYDENOR.Common.View;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup
{
    public class SeparatedLowSoundStartFreespinsPopupComponent : SeparatedStartFreespinsPopupComponent
    {
        private readonly FreeSpinsLowSoundOnWinComponent _sound;

        public SeparatedLowSoundStartFreespinsPopupComponent(IOverlayFactory loadingOverlayFactory, FreeSpinsLowSoundOnWinComponent sound) : base(loadingOverlayFactory)
        {
            _sound = sound;
        }

        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.BeginFreeSpins.ParamedEntering += PreserveBackgroundMusic;
            // Both handlers run the same IsAdditionalFreespins check, so the music is lowered and
            // restored in pairs as long as the check gives the same answer on entry and exit.
            StateMachine.BeginFreeSpins.ParamedExited += ReleaseBackgroundMusic;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.BeginFreeSpins.ParamedEntering -= PreserveBackgroundMusic;
            StateMachine.BeginFreeSpins.ParamedExited -= ReleaseBackgroundMusic;
        }

        private void PreserveBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsAdditionalFreespins(current, previous))
            {
                PreserveBackgroundMusic();
            }
        }

        private void ReleaseBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsAdditionalFreespins(current, previous))
            {
                ReleaseBackgroundMusic();
            }
        }

        private void PreserveBackgroundMusic()
        {
            // The sound is attached to the tickable object before LowSound and detached only after
            // HighSound, so it stays attached for the whole lowered period.
            GameEnvironment.TickableObject.AddChild(_sound.Sound);
            _sound.LowSound();
        }

        private void ReleaseBackgroundMusic()
        {
            _sound.HighSound();
            GameEnvironment.TickableObject.RemoveChild(_sound.Sound);
        }
    }
}
