/*
 * Popup with instructions for push notifications. It closes with Unit.Nothing when the close
 * button is clicked or, if set, when a one-shot timer elapses. Disposal stops the timer, if one
 * exists, so its close cannot run after disposal. The close button's hover and up handlers forward
 * named events to its state machine.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using System;

namespace BRITEVEX.Shared.Notifications.View
{
  [SceneResource("Popups/PushNotification/scenePushInstrucion@.object", ScreenConstructor.Manual, SceneVersion.Scene3_0)]
  public class PushNotificationInstructionPopup : PopupV3<Unit>
  {
    private GameTimer _timer;
    public ButtonNode _closeBtn;
    public BitmapTextNode _title1Txt;

    public PushNotificationInstructionPopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
      : base(rootNode, contentManager)
    {
      this._closeBtn.Clicked += (Action) (() => this.DoClose(Unit.Nothing));
    }

    /// <summary>
    /// The delay is in milliseconds, and the timer fires once. The popup closes only by the button
    /// unless this method is called.
    /// </summary>
    public void SetCloseInstructionsTime(float milliseconds)
    {
      this._timer = new GameTimer((double) milliseconds, GameTimer.TimerMode.Once);
      this._timer.Elapsed += (Action) (() => this.DoClose(Unit.Nothing));
    }

    /// <summary>
    /// The timer is null unless SetCloseInstructionsTime was called, so it is checked first.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (this._timer != null)
        this._timer.Stop();
      base.Dispose(disposing);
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

    protected override void InitializeComponents()
    {
      // Both nodes are looked up before base initialization. The constructor's Clicked
      // subscription needs _closeBtn to be set already.
      this._closeBtn = this._sceneObject.FindById<ButtonNode>("CloseBtn");
      this._title1Txt = this._sceneObject.FindById<BitmapTextNode>("Title1Txt");
      base.InitializeComponents();
    }
  }
}
