/*
 * Finds the free-spins choice scene inside a loaded resource. GameScene is the "anim" node, and
 * Buttons are its "item_{n}" children. Resource must be assigned before InitializeViewItems runs.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.ChoiceTypeFreeSpinsMinigame
{
    public class ChoiceTypeFreeSpinsMinigameViewHolder : IPickerMinigameViewHolder
    {
        public ControlNode Anim;
        public MultilineBitmapTextNode TxtFreeSpins;

        public ChoiceTypeFreeSpinsMinigameViewHolder(string resourcePath)
        {
            ResourcePath = resourcePath;
        }

        public string ResourcePath { get; private set; }

        public ContainerNode Resource { get; set; }

        public ButtonNode[] Buttons { get; private set; }

        public ControlNode GameScene { get; private set; }

        public void InitializeViewItems()
        {
            // Searches breadth-first for the node named "anim"; the button lookup below depends on
            // this result.
            GameScene = Resource.BfSearch<ControlNode>("anim");

            // Button order follows the pattern match, and a click DTO's SelectedItemIndex is
            // resolved against this order.
            Buttons = GameScene.GetAllChildByPattern<ButtonNode>("item_{0}").ToArrayOrSelf();
        }
    }
}
