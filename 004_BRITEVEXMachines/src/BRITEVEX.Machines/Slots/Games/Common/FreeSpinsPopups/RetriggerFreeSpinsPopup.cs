/*
 * Retrigger popup that dismisses itself once its show animation ends. The constructor hooks the
 * enter action of the root's show state, and the handler unhooks itself and calls HidePopup with
 * Cancel. Dispose unhooks too, which covers a popup released before the show state finishes.
 */
using Evtero.Content;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Audio;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    [MachinesSceneResource]
    internal class RetriggerFreeSpinsPopup : FreeSpinsPopupBase
    {
        private readonly BaseState _showState;

        public RetriggerFreeSpinsPopup(ControlNode node, IHierarchicContentManager contentManager)
                : base(node, contentManager)
        {
            _showState = RootControlNode.StateMachine.FindStateById<BaseState>("show");
            _showState.EnterAction.Done += EnterActionOnDone;
        }

        protected override void Dispose(bool disposing)
        {
            _showState.EnterAction.Done -= EnterActionOnDone;
            base.Dispose(disposing);
        }

        private void EnterActionOnDone()
        {
            _showState.EnterAction.Done -= EnterActionOnDone;
            HidePopup(SharingPopupResult.Cancel);
        }
    }
}
