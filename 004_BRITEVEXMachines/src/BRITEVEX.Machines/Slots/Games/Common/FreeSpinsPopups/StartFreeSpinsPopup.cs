/*
 * Start popup closed by the player. Every node with id btn_start counts as its button, and the
 * first click on any of them hides the popup with Cancel.
 */
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    [MachinesSceneResource]
    internal class StartFreeSpinsPopup : FreeSpinsPopupWithButtonBase
    {
        public StartFreeSpinsPopup(ControlNode node, IHierarchicContentManager contentManager)
                : base(node, contentManager)
        {
        }
        
        protected override IReadOnlyList<ButtonNode> GetButtons()
        {
            return _sceneObject.FindAllById<ButtonNode>("btn_start");
        }

        protected override void OnButtonClicked()
        {
            HidePopup(SharingPopupResult.Cancel);
        }
    }
}
