/*
 * Jackpot win popup driven by its scene's state machine. The constructor finds the win text, the
 * back button and the control, and hooks the optional hide state. StartAnimation wires the back
 * button and posts show. Closing plays hide when that state exists and closes once its enter
 * action is done; otherwise it closes at once. Closing resets the control to default and completes
 * the popup with Unit.Nothing.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Utils;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using SM.TextValueFormatter.Contracts;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Utils;
using SM.TextValueFormatter.Implementation.Container;
using Evtero.Content;
using Evtero.Fsm;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.ReelsJackpot
{
  [MachinesSceneResource]
  public class ReelsJackpotWinPopupBase : PopupV3<Unit>
  {
    private BaseState _hideState;
    private IValueFormatter _formatter;

    private readonly AbstractNode _winText;
    protected readonly ButtonNode BackButton;
    protected ControlNode Control;

    public ReelsJackpotWinPopupBase(ContainerNode node, IHierarchicContentManager contentManager)
      : base(node, contentManager)
    {
      _winText = _sceneObject.BfSearch<AbstractNode>("txt_totalWin");
      BackButton = _sceneObject.BfSearch<ButtonNode>("btn_backToGame");
      Control = _sceneObject.FindByControl();

      SubscribeToHideState();
    }


    private void SubscribeToHideState()
    {
      _hideState = Control.StateMachine.FindStateById<BaseState>("hide");
      // A scene without a hide state is allowed; Closing then skips the hide animation.
      if (_hideState != null)
      {
        _hideState.EnterAction.Done += OnDonePlayHideState;
      }
    }

    public ReelsJackpotWinPopupBase WithDigitFormatter(IValueFormatter formatter)
    {
      _formatter = formatter;

      return this;
    }

    public virtual ReelsJackpotWinPopupBase WithTotalWin(double totalWin)
    {
      if (_formatter == null)
      {
        // Used only when WithDigitFormatter was not called or was given null; this default then
        // stays for later calls.
        _formatter = new RangeFormatContainer(TextValueFormatter.RangeFormatterInfoPresets.SimpleRangeFormatContainer);
      }

      _winText.ChangeText(_formatter.Format(totalWin));
      return this;
    }

    public virtual ReelsJackpotWinPopupBase StartAnimation()
    {
      if (BackButton != null)
      {
        BackButton.Clicked += Closing;
      }

      Control.PostStateMachineEvent("show");

      return this;
    }

    protected override void Dispose(bool disposing)
    {
      UnsubscribeButton();
      base.Dispose(disposing);

      if (disposing)
      {
        ContentManager.UnLoad();
      }

      _hideState = null;
    }

    protected virtual void UnsubscribeButton()
    {
      if (BackButton != null)
      {
        BackButton.Clicked -= Closing;
      }
    }

    protected virtual void Closing()
    {
      // The button is disabled before hide is sent or the popup closes, so it is not active during
      // the hide animation.
      BackButton.Disabled = true;
      if (_hideState == null)
      {
        ClosePopup();
        return;
      }

      Control.StateMachine.SendEvent(new ParamEvent<string>("hide"));
    }

    private void OnDonePlayHideState()
    {
      // One-shot handler: it is removed before closing, so a repeated hide does not close the
      // popup twice.
      _hideState.EnterAction.Done -= OnDonePlayHideState;
      ClosePopup();
    }

    private void ClosePopup()
    {
      Control.PostStateMachineEvent("default");
      DoClose(Unit.Nothing);
    }
  }
}
