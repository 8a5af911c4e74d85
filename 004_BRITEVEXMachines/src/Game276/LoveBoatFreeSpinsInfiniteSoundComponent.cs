/*
 * Keeps the background sound ticking through the begin-free-spins state. After base
 * initialization, it drops the base PlayIconSound and RestoreBackgroundSound handlers for that
 * state.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
    internal class LoveBoatFreeSpinsInfiniteSoundComponent : FreeSpinsInfiniteSoundComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            StateMachine.BeginFreeSpins.Entering -= PlayIconSound;
            StateMachine.BeginFreeSpins.Exited -= RestoreBackgroundSound;

            // Instead, _bgSound is added as a child of the tickable object on entering and removed
            // on exit.
            StateMachine.BeginFreeSpins.Entering += PreserveBackgroundMusic;
            StateMachine.BeginFreeSpins.Exited += ReleaseBackgroundMusic;
        }

        private void PreserveBackgroundMusic()
        {
            GameEnvironment.TickableObject.AddChild(_bgSound);
        }

        private void ReleaseBackgroundMusic()
        {
            GameEnvironment.TickableObject.RemoveChild(_bgSound);
        }
    }
}
