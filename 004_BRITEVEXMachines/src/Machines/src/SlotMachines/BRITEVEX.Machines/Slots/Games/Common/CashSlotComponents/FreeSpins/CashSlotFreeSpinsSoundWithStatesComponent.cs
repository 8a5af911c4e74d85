/*
 * Adds two named events for the free-spin background sound, one restarting it and one stopping it,
 * and hooks the icon sound to the start of free spins. It also restores background sound after a
 * final respin that leads into free spins.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FreeSpins
{
    public class CashSlotFreeSpinsSoundWithStatesComponent : OnlyFreeSpinsBackgroundSoundWithStatesComponent
    {
        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "PlayFreeSpinBackgroundSoundEvent"))
            {
                EndBgSound();
                RestoreBackgroundSound();
                return false;
            }

            if (SimpleEventWithId.IsSimpleEvent(e, "StopFreeSpinBackgroundSoundEvent"))
            {
                EndBgSound();
                return false;
            }

            return base.HandleEvent(e);
        }

        protected override void SubscribeToStateMachine()
        {
            StateMachine.BeginFreeSpins.Entering += PlayIconSound;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            StateMachine.BeginFreeSpins.Entering -= PlayIconSound;
        }

        protected override bool ShouldRestoreBackgroundSound()
        {
            // Example: when the current response marks the last respin and the next spin is a free
            // spin, restoration happens even if the base check returns false.
            return base.ShouldRestoreBackgroundSound() || (CurrentResponse.Respin.WasLastRespin && CurrentResponse.Spin.NextSpinWillBeFreeSpin);
        }
    }
}
