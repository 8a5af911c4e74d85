/*
 * Marker that adds nothing to IBottomPanelPresenter.
 */
namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces
{
    public interface IBottomPanelInfoPresenter : IBottomPanelPresenter
    {
    }
}
