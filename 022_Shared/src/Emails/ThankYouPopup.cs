using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.InApp.Views
{
  [SceneResource("Popups/InAppEmailPopup/sceneThankYouPopup@.object", ScreenConstructor.SharedCM)]
  public class ThankYouPopup : PopupV3<Evtero.Unit>
  {
    private GameTimer _timer;
    public const int AutoHideInterval = 8000;

    public ButtonNode _okBtn = default(ButtonNode);
    public ButtonNode _closeBtn = default(ButtonNode);

    public BitmapTextNode _t1 = default(BitmapTextNode);
    public BitmapTextNode _t2 = default(BitmapTextNode);
    public BitmapTextNode _titleTxt = default(BitmapTextNode);
    public BitmapTextNode _btnName = default(BitmapTextNode);
    
    
    public ThankYouPopup(Evtero.Scene.V3.ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager) 
      : base(rootSceneObject, contentManager)
    {
      HandleCloseButton(_closeBtn, Unit.Nothing);
      HandleCloseButton(_okBtn, Unit.Nothing);
      
    }
    public ThankYouPopup WithAutoClose()
    {
      _timer = new GameTimer(AutoHideInterval, GameTimer.TimerMode.Singular);
      _timer.Elapsed += OnTimerElapsed;

      return this;
    }

    private void OnTimerElapsed()
    {
      _timer.Stop();
      DoClose(Unit.Nothing);
    }
    
    protected override void Dispose(bool disposing)
    {
      if (_timer != null)
      {
        _timer.Stop();
        _timer.Elapsed -= OnTimerElapsed;
      }
      
      base.Dispose(disposing);
    }
        ///<summary>
        ///Triggered when Green (OkBtn) button is hovered and SoundsMuted = true
        ///</summary>
    public void OkBtn_NoSoundHover()
    {
      _okBtn.PostStateMachineEvent("noSoundHover");
    }
    
        ///<summary>
        ///Triggered when Green (OkBtn) button is hovered and SoundsMuted = false
        ///</summary>
    public void OkBtn_YesSoundHover()
    {
      _okBtn.PostStateMachineEvent("yesSoundHover");
    }
    
        ///<summary>
        ///Triggered when Green (OkBtn) button is released
        ///</summary>
    public void OkBtn_Up()
    {
      _okBtn.PostStateMachineEvent("up");
    }
    
        ///<summary>
        ///Triggered when CloseBtn button is hovered and SoundsMuted = true
        ///</summary>
    public void CloseBtn_NoSoundHover()
    {
      _closeBtn.PostStateMachineEvent("noSoundHover");
    }
    
        ///<summary>
        ///Triggered when CloseBtn button is hovered and SoundsMuted = false
        ///</summary>
    public void CloseBtn_YesSoundHover()
    {
      _closeBtn.PostStateMachineEvent("yesSoundHover");
    }
    
        ///<summary>
        ///Triggered when CloseBtn button is released
        ///</summary>
    public void CloseBtn_Up()
    {
      _closeBtn.PostStateMachineEvent("up");
    }

    protected override void InitializeComponents()
    {
        _okBtn = _sceneObject.FindById<ButtonNode>("OkBtn");
        _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
        _t1 = _sceneObject.FindById<BitmapTextNode>("t1");
        _t2 = _sceneObject.FindById<BitmapTextNode>("t2");
        _titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");
        _btnName = _okBtn.FindById<BitmapTextNode>("BtnName");
        
      base.InitializeComponents();
    }
  }
}
