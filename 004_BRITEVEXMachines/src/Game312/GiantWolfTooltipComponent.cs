/*
 * Adds a bottom tooltip to the two-button tooltip component. The tooltip gets the "show" event on
 * the first entry into InitGame and the "default" event when idle is exited or free spins start.
 * Each handler detaches itself after it runs.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfTooltipComponent : NoWinLinesTooltipComponent
    {
        private SceneObject _bottomTooltip;

        public GiantWolfTooltipComponent(Game game) : base(game)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Looked up in the root scene by name after the base has set up its button bundles;
            // every handler below posts events to this object.
            _bottomTooltip = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"max_bet_tooltip");

            GameEnvironment.SlotState.StartFreeSpins += HideBottomTooltip;

            GameEnvironment.GameStateMachine.InitGame.Entered += ShowBottomTooltip;
            GameEnvironment.GameStateMachine.Idle.Exited += HideBottomTooltip;
        }

        private void ShowBottomTooltip()
        {
            _bottomTooltip.PostStateMachineEvent("show");
            // Unsubscribing here means the tooltip is shown only on the first InitGame entry.
            GameEnvironment.GameStateMachine.InitGame.Entered -= ShowBottomTooltip;
        }

        private void HideBottomTooltip(BRITEVEX.Machines.Networking.Model.SpinResponseEx spinResponseEx)
        {
            HideBottomTooltip();
            // The inner call has already removed the Idle.Exited handler; this removes the
            // free-spin one, so both hide paths end after a free-spin start.
            GameEnvironment.SlotState.StartFreeSpins -= HideBottomTooltip;
        }

        private void HideBottomTooltip()
        {
            _bottomTooltip.PostStateMachineEvent("default");
            // Leaving idle removes only this subscription; the StartFreeSpins handler stays
            // attached and can post "default" again later.
            GameEnvironment.GameStateMachine.Idle.Exited -= HideBottomTooltip;
        }
    }
}
