/*
 * Builds a video control strip from a scene resource, with four buttons found by id. Pause and
 * play swap visibility on each click, and sound-on and sound-off do the same. Clicks become two
 * events: PlayClicked carries whether the click came from pause, and SoundClicked carries nothing,
 * so the owner decides what each click means for the player. SetSoundControlState lets the owner
 * set the sound pair from outside, and the remaining public methods forward hover and release
 * events to each button's state machine.
 */
using System;
using JetBrains.Annotations;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.InApp.Views
{
  [SceneResource("Popups/LobbyPopups/sceneControlButtonsVideoInApps.object", ScreenConstructor.SharedCM)]
  public class InAppVideoControl : UIControlV3
  {
    public ButtonNode _soundOffBtn = default(ButtonNode);
    public ButtonNode _soundOnBtn = default(ButtonNode);
    public ButtonNode _pauseBtn = default(ButtonNode);

    public ButtonNode _playBtn = default(ButtonNode);

    public event Action<bool> PlayClicked = a => {};
    public event Action SoundClicked = () => {};
    
    /// <summary>
    /// The button fields are null until InitializeComponents assigns them, so the subscriptions
    /// below depend on it having run during base construction.
    /// </summary>
    public InAppVideoControl(ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager) 
      : base(rootSceneObject,contentManager)
    {
      _pauseBtn.Clicked += () => OnPlayClicked(true);
      _playBtn.Clicked += () => OnPlayClicked(false);
      _soundOnBtn.Clicked += () => SoundBtnClicked(true);
      _soundOffBtn.Clicked += () => SoundBtnClicked(false);

      // Starts in the playing layout, where only the pause button shows.
      _playBtn.Hidden = true;
    }

    /// <summary>
    /// The argument says which button was clicked: the sound-on button passes true, and since the
    /// state is set to its negation, sound-on ends up hidden and sound-off shown.
    /// </summary>
    private void SoundBtnClicked(bool muted)
    {
      SetSoundControlState(!muted);
      SoundClicked();
    }

    /// <summary>
    /// The pause button passes true: the event goes out first, then play is shown and pause hidden;
    /// false does the reverse.
    /// </summary>
    private void OnPlayClicked(bool paused)
    {
      PlayClicked(paused);
      _playBtn.Hidden = !paused;
      _pauseBtn.Hidden = paused;
    }
    
    public Vector2D Position
    {
      set
      {
        TransformModel.Position = value;
      }
    }
    
    public void ResetPlayButton()
    {
      _pauseBtn.Hidden = true;
      _playBtn.Hidden = false;
    }

    public void SetSoundControlState(bool value)
    {
      _soundOnBtn.Hidden = !value;
      _soundOffBtn.Hidden = value;
    }

    public void SoundOffBtn_NoSoundHover()
    {
      _soundOffBtn.PostStateMachineEvent("noSoundHover");
    }

    public void SoundOffBtn_YesSoundHover()
    {
      _soundOffBtn.PostStateMachineEvent("yesSoundHover");
    }

    public void SoundOffBtn_Up()
    {
      _soundOffBtn.PostStateMachineEvent("up");
    }

    public void SoundOnBtn_NoSoundHover()
    {
      _soundOnBtn.PostStateMachineEvent("noSoundHover");
    }

    public void SoundOnBtn_YesSoundHover()
    {
      _soundOnBtn.PostStateMachineEvent("yesSoundHover");
    }

    public void SoundOnBtn_Up()
    {
      _soundOnBtn.PostStateMachineEvent("up");
    }

    public void PauseBtn_NoSoundHover()
    {
      _pauseBtn.PostStateMachineEvent("noSoundHover");
    }

    public void PauseBtn_YesSoundHover()
    {
      _pauseBtn.PostStateMachineEvent("yesSoundHover");
    }

    public void PauseBtn_Up()
    {
      _pauseBtn.PostStateMachineEvent("up");
    }

    public void PlayBtn_NoSoundHover()
    {
      _playBtn.PostStateMachineEvent("noSoundHover");
    }

    public void PlayBtn_YesSoundHover()
    {
      _playBtn.PostStateMachineEvent("yesSoundHover");
    }

    public void PlayBtn_Up()
    {
      _playBtn.PostStateMachineEvent("up");
    }

    protected override void InitializeComponents()
    {
        _soundOffBtn = _sceneObject.FindById<ButtonNode>("SoundOffBtn");
        _soundOnBtn = _sceneObject.FindById<ButtonNode>("SoundOnBtn");
        _pauseBtn = _sceneObject.FindById<ButtonNode>("PauseBtn");
        _playBtn = _sceneObject.FindById<ButtonNode>("PlayBtn");
        
      base.InitializeComponents();
    }
  }
}
