/*
 * Floating popup for the welcome coin grab that closes through its back-to-game button.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder.UI
{
    public class CashSlotWelcomeCoinGrabPopup : SimpleFloatingPopup
    {
        public CashSlotWelcomeCoinGrabPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            // Looks the button up by id in the loaded scene and wires it as the close control.
            HandleCloseButton(_sceneObject.FindById<ButtonNode>("btn_backToGame"));
        }
    }
}
