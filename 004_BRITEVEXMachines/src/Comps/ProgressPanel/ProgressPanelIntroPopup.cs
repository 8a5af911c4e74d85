/*
 * Intro popup for the progress bar, built from its scene resource: the back_to_game button closes
 * it with Unit.Nothing, while the back button bubbles a back-to-arena event through a parent
 * component.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
  [MachinesSceneResource("popups/progressbar/intro/scene.object")]
  internal class ProgressPanelIntroPopup : Popup<Unit>
  {
    private SlotComponentBase _parentComponent;

    public ProgressPanelIntroPopup(SceneObject rootSceneObject) : base(rootSceneObject)
    {
      Button button = _sceneObject.FindById<Button>("back_to_game");
      button.Clicked += OnDone;
    }

    /// <summary>
    /// Returns this so the call can be chained when the popup is created.
    /// </summary>
    public ProgressPanelIntroPopup WithParentComponent(SlotComponentBase component)
    {
      _parentComponent = component;
      return this;
    }

    private void OnDone()
    {
      DoClose(Unit.Nothing);
    }

    protected override void OnBackButton()
    {
      // Needs WithParentComponent to be called first, since _parentComponent is otherwise null
      // here.
      _parentComponent.DispatchBubblingEvent(Controllers.Events.BackToArenaEvent.Default);
    }
  }
}
