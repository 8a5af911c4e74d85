/*
 * Grand jackpot win popup whose animation shows the button variant and closes through its
 * back-to-game button.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.ReelsJackpot;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder.UI
{
    public class CashSlotGrandJackpotPopup : ReelsJackpotWinPopupBase
    {
        public CashSlotGrandJackpotPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            // Wires the back-to-game button as the close control.
            HandleCloseButton(_sceneObject.FindById<ButtonNode>("btn_backToGame"));
        }

        public override ReelsJackpotWinPopupBase StartAnimation()
        {
            // Closing is subscribed on every call, so each call to StartAnimation adds another
            // handler.
            BackButton.Clicked += Closing;

            // Posts the "show_with_btn" event to the scene's control state machine and returns the
            // popup for chaining.
            _sceneObject.FindByControl().PostStateMachineEvent("show_with_btn");
            return this;
        }
    }
}
