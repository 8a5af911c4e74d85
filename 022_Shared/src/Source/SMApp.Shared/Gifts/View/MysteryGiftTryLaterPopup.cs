/*
 * Builds an error popup from a scene resource, with a message text, an OK button and a close
 * button, and both buttons close it with Unit.Nothing. InitializeComponents looks up the named
 * nodes, and the constructor relies on those fields already being filled because it subscribes to
 * their events at once. The public hover and up methods forward named events to each button's
 * state machine.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;
using System;

namespace BRITEVEX.Shared.Gifts.View
{
  [SceneResource("MysteryGift/Popups/sceneErrorPopup@.object", ScreenConstructor.Manual, SceneVersion.Scene3_0)]
  public class MysteryGiftTryLaterPopup : PopupV3<Unit>
  {
    /// <summary>
    /// These fields stay null until InitializeComponents finds the nodes by their scene ids.
    /// </summary>
    public ButtonNode _okBtn;
    public MultilineBitmapTextNode _messageText;
    public ButtonNode _closeBtn;
    public BitmapTextNode _btnName;

    public MysteryGiftTryLaterPopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
      : base(rootNode, contentManager)
    {
      this._okBtn.Clicked += (Action) (() => this.DoClose(Unit.Nothing));
      this._closeBtn.Clicked += (Action) (() => this.DoClose(Unit.Nothing));
      ((ITextRenderer) this._btnName.TextLineRenderer).Text = AppResources.Popups_btnName_Ok;
    }

    /// <summary>
    /// The event names sent from these handlers must match the states defined in the button's scene
    /// state machine, or the event has no effect.
    /// </summary>
    public void OkBtn_NoSoundHover()
    {
      this._okBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"), new object[0]);
    }

    public void OkBtn_YesSoundHover()
    {
      this._okBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"), new object[0]);
    }

    public void OkBtn_Up()
    {
      this._okBtn.StateMachine.SendEvent(new ParamEvent<string>("up"), new object[0]);
    }

    public void CloseBtn_NoSoundHover()
    {
      this._closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"), new object[0]);
    }

    public void CloseBtn_YesSoundHover()
    {
      this._closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"), new object[0]);
    }

    public void CloseBtn_Up()
    {
      this._closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"), new object[0]);
    }

    /// <summary>
    /// The lookups run before the base call, so the nodes are set by the time base initialization
    /// completes.
    /// </summary>
    protected override void InitializeComponents()
    {
      this._okBtn = this._sceneObject.FindById<ButtonNode>("OkBtn");
      this._messageText = this._sceneObject.FindById<MultilineBitmapTextNode>("MessageText");
      this._closeBtn = this._sceneObject.FindById<ButtonNode>("CloseBtn");
      // BtnName is searched under the OK button rather than the scene root, so the label must be a
      // child of OkBtn.
      this._btnName = this._okBtn.FindById<BitmapTextNode>("BtnName");
      base.InitializeComponents();
    }
  }
}
