/*
 * Keeps the autospin background loop in step with respins and free spins for the cash slot. While
 * autospins run, a respin start ends the loop, and a respin or free-spin stop rebuilds and
 * restarts it. When autospins stop during free spins, the loop is restarted. The base hold and
 * release hooks are overridden, and four SlotState handlers are attached in OnStart and detached
 * in OnStop, so both lists must stay matched.
 */
using EventBus;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Components.Sounds.BaseCreators;
using BRITEVEX.Machines.Slots.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Sound
{
    internal class CashSlotAutoSpinsBackgroundSoundWithStatesComponent : AutoSpinsBackgroundSoundWithStatesComponent
    {
        public CashSlotAutoSpinsBackgroundSoundWithStatesComponent(IEventBusSubscriber subscriber)
            : base(subscriber)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();
            SubscribeHoldActionOnRespins();
        }

        protected override void OnStop()
        {
            base.OnStop();
            UnsubscriptionHoldActionOnRespins();
        }

        /// <summary>
        /// Ends the loop only while autospins are active; outside autospins this hook does nothing.
        /// </summary>
        protected override void SoundHoldOnAutoSpins()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                EndBgSound();
            }
        }

        /// <summary>
        /// Creates a new sound before starting it, so the id from GetBgSoundObjectId is read again
        /// on each release.
        /// </summary>
        protected override void SoundReleaseOnAutoSpins()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                CreateBgSound();
                StartBgSound();
            }
        }

        protected override string GetBgSoundObjectId()
        {
            // Picks the loop from the current response: a pending free spin gives
            // "reels_free_spin", and any other spin gives "reels_spin".
            if (!CurrentResponse.Spin.NextSpinWillBeFreeSpin)
            {
                return "reels_spin";
            }

            return "reels_free_spin";
        }

        /// <summary>
        /// Runs on SlotState.StopAutospins. If free spins are still going, the loop is rebuilt and
        /// started so it carries on after autospins end.
        /// </summary>
        protected virtual void SlotStateOnStopAutospins()
        {
            if (GameEnvironment.SlotState.IsFreespins)
            {
                CreateBgSound();
                StartBgSound();
            }
        }

        private void SubscribeHoldActionOnRespins()
        {
            GameEnvironment.SlotState.StopGeneralRespin += OnStopGeneralRespin;
            GameEnvironment.SlotState.StartGeneralRespin += OnStartGeneralRespin;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopGeneralFreeSpins;
            GameEnvironment.SlotState.StopAutospins += SlotStateOnStopAutospins;
        }

        private void UnsubscriptionHoldActionOnRespins()
        {
            GameEnvironment.SlotState.StopGeneralRespin -= OnStopGeneralRespin;
            GameEnvironment.SlotState.StartGeneralRespin -= OnStartGeneralRespin;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopGeneralFreeSpins;
            GameEnvironment.SlotState.StopAutospins -= SlotStateOnStopAutospins;
        }

        private void OnStopGeneralRespin(SpinResponseEx response)
        {
            SoundReleaseOnAutoSpins();
        }

        /// <summary>
        /// Ends the loop at every respin start whatever the autospin state; only the stop handlers
        /// go through the IsAutospins check.
        /// </summary>
        private void OnStartGeneralRespin(SpinResponseEx response)
        {
            EndBgSound();
        }

        private void OnStopGeneralFreeSpins(SpinResponseEx response)
        {
            SoundReleaseOnAutoSpins();
        }
    }
}
