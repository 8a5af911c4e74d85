/*
 * Holds a picker minigame's resource path, its settable root container, its buttons, and a hook to
 * initialize view items.
 */
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameViewHolder
    {
        string ResourcePath { get; }

        ContainerNode Resource { get; set; }

        ButtonNode[] Buttons { get; }

        void InitializeViewItems();
    }
}
