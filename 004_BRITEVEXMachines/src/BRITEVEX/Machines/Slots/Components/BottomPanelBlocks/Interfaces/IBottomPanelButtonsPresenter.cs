/*
 * A disposable bottom panel presenter that exposes a BottomPanelItem.
 */
namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces
{
    public interface IBottomPanelButtonsPresenter : IBottomPanelPresenter
    {
        BottomPanelItem Item { get; }
    }
}
