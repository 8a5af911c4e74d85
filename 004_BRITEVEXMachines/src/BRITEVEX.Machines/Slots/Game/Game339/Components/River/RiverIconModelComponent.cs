/*
 * Keeps a static FreeSpinsMode flag in step with the reels state machine and builds the River
 * symbol icon model. The flag is set from the start-game response in OnStart, refreshed each time
 * free spins are entered, and cleared when they end. The handlers attached in OnStart are detached
 * in OnStop.
 */
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.StatesEx;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.IconModels;
using BRITEVEX.Machines.Slots.Games.Game339.Models;
using BRITEVEX.Machines.Slots.Resources;
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    internal class RiverIconModelComponent : DividedIconModelComponent
    {
        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        public static bool FreeSpinsMode;

        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.FreeSpin.ParamedEntering += OnStartFreeSpins;
            StateMachine.EndOfFreeSpins.Entered += OnEndFreeSpins;
            // Free spins count only when at least one remains and they are not a gift; gift free
            // spins leave the flag false.
            if (StartGameResponse.FreeSpins.Count > 0 && !StartGameResponse.FreeSpins.IsGift)
            {
                FreeSpinsMode = true;
            }
            else
            {
                FreeSpinsMode = false;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.FreeSpin.ParamedEntering -= OnStartFreeSpins;
            StateMachine.EndOfFreeSpins.Entered -= OnEndFreeSpins;
        }

        private void OnStartFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            // Re-evaluates the same non-gift rule against the incoming spin response on each entry
            // into free spins.
            if (current.FreeSpins.Count > 0 && !current.FreeSpins.IsGift)
            {
                FreeSpinsMode = true;
            }
            else
            {
                FreeSpinsMode = false;
            }
        }

        private void OnEndFreeSpins()
        {
            FreeSpinsMode = false;
        }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new RiverSymbolIconDividedModel(icons, sounds, CreateIconNameConvention(), Params.Symbols);
        }
    }
}
