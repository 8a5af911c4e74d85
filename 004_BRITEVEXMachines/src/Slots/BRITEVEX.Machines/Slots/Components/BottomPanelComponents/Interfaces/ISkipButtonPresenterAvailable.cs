/*
 * Exposes a SkipButtonPresenter for components that provide one.
 */
using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces
{
    public interface ISkipButtonPresenterAvailable
    {
        SkipButtonPresenter SkipButtonPresenter { get; }
    }
}
