/*
 * Display overrides that PullUserMessagesForSpecifiedTriggerCommand copies onto every fetched
 * message when they are supplied.
 */
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared.InApp
{
  public class InAppModelSettings
  {
    public IViewContext CustomViewContext;
    public IShowingBehavior<Evtero.Scene.V3.AbstractNode> CustomShowingBehavior;
    public int AutoCloseTimeInMilliseconds;
    public IOverlayFactoryWithText CustomOverlayFactory;
  }
}
