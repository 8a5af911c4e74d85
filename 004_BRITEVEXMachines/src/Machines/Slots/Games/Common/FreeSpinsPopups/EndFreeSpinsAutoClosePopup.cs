/*
 * End-of-free-spins popup that closes itself. Once the enter action of its "show" state finishes,
 * it hides with the same sharing result the button would give, without waiting for a click.
 */
using Evtero.Actions.Interval.Periodic;
using Evtero.Content;
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.CommonViews.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    class EndFreeSpinsAutoClosePopup : EndFreespinsPopup
    {
        readonly BaseState _showState;

        public EndFreeSpinsAutoClosePopup(ControlNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            _showState = RootControlNode.StateMachine.FindStateById<BaseState>("show");
            _showState.EnterAction.Done += EnterActionOnDone;
        }

        void EnterActionOnDone()
        {
            // Unsubscribing first makes the auto-hide run once, even if the show state is entered
            // again.
            _showState.EnterAction.Done -= EnterActionOnDone;
            var sharingPopupResult = SharingPopupResult.No;
            if (ShareCheckBox != null && ShareCheckBox.Checked && SharingOption)
            {
                sharingPopupResult = SharingPopupResult.Yes;
            }

            HidePopup(sharingPopupResult);
        }
        
        protected override void Dispose(bool disposing)
        {
            // Also detaches here in case the popup is disposed before the show action finishes.
            _showState.EnterAction.Done -= EnterActionOnDone;
            base.Dispose(disposing);
        }
    }
}
