/*
 * Builds and plays the random multiplier feature, in which dice land on the wheel, reveal a
 * multiplier digit and fly that digit to the bottom-panel win text. The public entry point lazily
 * creates a popup and lays out anchor objects, then randomly picks a one-die or two-die sequence.
 * That sequence is packaged alongside a skip sequence in a switchable source. Every sequence ends
 * by resetting the feature type and disposing the popup, so the next build starts from a fresh
 * popup. Steps run as queued actions, and the bottom panel and skip button are locked or unlocked
 * at fixed points in each sequence.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Game339.Popups;
using BRITEVEX.Machines.UI;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
  /// <summary>
  /// Scene objects and the multiplier are stored in fields at build time, and the queued action
  /// lambdas read those fields later, when the actions run.
  /// </summary>
  public class RiverBoatRandomMultiplierComponent : SlotComponentBase
  {
    /// <summary>
    /// Duration given both to the digit's scale and to its move, so the two finish together.
    /// </summary>
    private const int FlyTime = 500;
    /// <summary>
    /// Pause after the coin splash, and again after the wheel sector reappears, in the units the
    /// actions take.
    /// </summary>
    private const int WaitAfterSplashTime = 500;
    /// <summary>
    /// Horizontal offset of the flyer anchor, as a fraction of the win text's width, used on every
    /// aspect ratio except 4:3.
    /// </summary>
    private const float NormalTargetShiftMultiplierX = 0.93f;
    /// <summary>
    /// Horizontal offset fraction used when the screen ratio is 4:3.
    /// </summary>
    private const float IPadTargetShiftMultiplierX = 0.8f;
    private const float TargetShiftMultiplierY = 0.5f;
    /// <summary>
    /// Final scale of the flying digit and of the end coin splash; it also shrinks the splash
    /// anchor's offset.
    /// </summary>
    private const float FinishingFlyerScale = 0.5f;
    /// <summary>
    /// Null until the popup is created, and reset to null by RemovePopup so that the next build
    /// creates a new popup.
    /// </summary>
    private RiverBoatRandomMultiplierPopup _popupScene;
    private readonly MachinesUIFactory _uiFactory;
    private readonly MachinesEventAggregator _eventAggregator;
    private readonly RiverFeatureSwitcherComponent _featureSwitcher;
    private readonly RiverBoatScatterBottomPanelComponent _bottomPanelComponent;
    private readonly ScreenController _screenController;
    private readonly WheelOfFeaturesComponent _wheelOfFeaturesComponent;
    private readonly RiverBoatPopupRootComponent _riverBoatPopupRootComponent;

    /// <summary>
    /// Copied from the feature switcher on each build; every digit and die index below is derived
    /// from it.
    /// </summary>
    private int _multiplyAmount;

    private SceneObject _winTarget;
    private SceneObject _anchorFeatureHolder;
    private Vector2D _targetShift;
    /// <summary>
    /// Refers to the same object as the anchor holder; the hide and show wheel actions post its
    /// play and default events.
    /// </summary>
    private SceneObject _frameOnWheel;
    private float _currentTargetShiftX;
    private RiverBoatShowingBehaviour _riverBoatShowingBehaviour;
    private FadeSceneObject _fadeSceneObject;
    /// <summary>
    /// Handle returned by the showing behaviour; disposing it ends the popup's presentation
    /// together with the fade.
    /// </summary>
    private IDisposable _disposable;

    /// <summary>
    /// Only stores dependencies; scene lookups are deferred to OnInitialize and CreatePopup.
    /// </summary>
    public RiverBoatRandomMultiplierComponent(MachinesUIFactory uiFactory, MachinesEventAggregator eventAggregator, RiverFeatureSwitcherComponent featureSwitcher, RiverBoatScatterBottomPanelComponent bottomPanelComponent, WheelOfFeaturesComponent wheelOfFeaturesComponent, RiverBoatPopupRootComponent riverBoatPopupRootComponent, ScreenController screenController)
    {
      _uiFactory = uiFactory;
      _eventAggregator = eventAggregator;
      _featureSwitcher = featureSwitcher;
      _popupScene = null;
      _bottomPanelComponent = bottomPanelComponent;
      _wheelOfFeaturesComponent = wheelOfFeaturesComponent;
      _riverBoatPopupRootComponent = riverBoatPopupRootComponent;
      _screenController = screenController;
    }

    /// <summary>
    /// Resolves the wheel holder from the root scene before the base initialization runs; both the
    /// fly-from point and the wheel frame use this object.
    /// </summary>
    protected override void OnInitialize()
    {
      _anchorFeatureHolder = GameEnvironment.RootScene.FindById<SceneObject>("wheel_holder");
      _frameOnWheel = _anchorFeatureHolder;
      SetViewContext(GameViewContext);
      base.OnInitialize();
    }

    /// <summary>
    /// Creates the popup, showing behaviour and fade only when no popup exists; otherwise it
    /// returns the current popup untouched.
    /// </summary>
    private SYDENOR.Common.UI.UIControl CreatePopup()
    {
      if (_popupScene == null)
      {
        _popupScene = _uiFactory.CreateAndInitialize<RiverBoatRandomMultiplierPopup>(ResourceManager);

        _riverBoatShowingBehaviour = new RiverBoatShowingBehaviour();
        
        _fadeSceneObject = new FadeSceneObject(_riverBoatPopupRootComponent.PopupsScene.Game, _riverBoatPopupRootComponent.PopupsScene.ContentManager, 0f);

        var mainRect = _riverBoatPopupRootComponent.PopupsScene.Game.GraphicsDevice.CoordinateSystem;
        // The fade covers only the left half of the coordinate system, for example 960 wide from a
        // 1920-wide space, at full height.
        _fadeSceneObject.Rectangle = new RectangleF(mainRect.Left, mainRect.Top, mainRect.Width/2f, mainRect.Height);
        _disposable = _riverBoatShowingBehaviour.Show(_riverBoatPopupRootComponent.PopupsScene, _popupScene, _fadeSceneObject);
      }
      return _popupScene;
    }

    /// <summary>
    /// Disposes both the popup and its show handle and then nulls them, so the next CreatePopup
    /// call rebuilds everything.
    /// </summary>
    private void RemovePopup()
    {
      _popupScene.DisposeIfNotNull();
      _popupScene = null;
      _disposable.DisposeIfNotNull();
      _disposable = null;
    }

    /// <summary>
    /// Called as the final queued step of the main and skip sequences alike, so the feature type is
    /// reset only once the win has been shown.
    /// </summary>
    private void RemoveFeature()
    {
      _featureSwitcher.ResetFeatureType();
      RemovePopup();
    }

    /// <summary>
    /// Returns a sequence source whose active id is the main sequence, with the skip sequence
    /// registered beside it under the skip id.
    /// </summary>
    public SourceSequenceAction BulidRandomMultiplierAnimation()
    {
      var popup = CreatePopup();
      // When no popup is returned, the result holds just an empty action under the main sequence
      // id, so callers still receive a runnable sequence.
      if (popup == null)
      {
        var o = new SwitchableSourceItem(RiverActionPlanBuilder.MAIN_SEQUENCE, new EmptyAction());
        return new SourceSequenceAction(
          new SwitchableActionSource(RiverActionPlanBuilder.MAIN_SEQUENCE, o));
      }

      _multiplyAmount = _featureSwitcher.RandomMultiplierCoeficient;

      // Looks the win text up on every build; the two anchors created below are attached as its
      // siblings and so share its coordinate space.
      _winTarget = Scenes.BottomPanelScene.ById<SceneObject>("WinValueTxt");

      var main = _anchorFeatureHolder;
      var target = _winTarget;

      // Brings the wheel holder's world position up to date relative to the popups scene; the
      // queued positioning actions later convert that world position into popup-local coordinates.
      main.Model.CalculateWorldParams(_riverBoatPopupRootComponent.PopupsScene.Model);

      // Empty scene objects that serve only as position markers for the flight target and for the
      // end splash.
      var anchorDigitsForFlyer = new SceneObject(_winTarget.Game, null);
      var anchorDigitsForSplash = new SceneObject(_winTarget.Game, null);
      
      _winTarget.SceneParent.AddChild(anchorDigitsForFlyer);
      _winTarget.SceneParent.AddChild(anchorDigitsForSplash);
      
      if (_screenController.ScreenRatio == AspectRatio.Aspect4X3)
        _currentTargetShiftX = IPadTargetShiftMultiplierX;
      else
        _currentTargetShiftX = NormalTargetShiftMultiplierX;

      // For example, a 200 by 40 win text on a non-4:3 screen gives a shift of 186 by 20, which
      // lands near its right edge and vertical middle.
      _targetShift = new Vector2D(target.Model.Size.Width * _currentTargetShiftX, target.Model.Size.Height * TargetShiftMultiplierY);

      anchorDigitsForFlyer.Model.Position = target.Model.Position + _targetShift;
      var winTxt = _popupScene.MultiplierWinTextArr[0].FindById<SceneObject>("txt_win");
      // The splash anchor sits up and left of the flyer anchor. For a 100 by 60 digit text at
      // scale 0.5, it moves by 10 and 30. If that text is missing, the anchor keeps its default
      // position.
      if (winTxt != null)
        anchorDigitsForSplash.Model.Position = anchorDigitsForFlyer.Model.Position - new Vector2D(winTxt.Model.Size.Width * 0.2f * FinishingFlyerScale, winTxt.Model.Size.Height * FinishingFlyerScale);

      SwitchableSourceItem winSequence;
      SwitchableSourceItem skipSequence;

      // Picks each path with even odds, except that a multiplier of 7 always takes the two-dice
      // path.
      if (new Random().Next(2) == 0 && _multiplyAmount != 7)
      {
        // Both branches build the same skip sequence. Only the main sequence differs.
        winSequence = new SwitchableSourceItem(RiverActionPlanBuilder.MAIN_SEQUENCE, GetAnimSequenceForOneDiceAnimation(main, target, anchorDigitsForSplash, anchorDigitsForFlyer));
        skipSequence = new SwitchableSourceItem(SkipAnimationComponent.SKIP_SEQUENCE, GetSkipAnimSequence(main, target, anchorDigitsForSplash, anchorDigitsForFlyer));
      }
      else
      {
        winSequence = new SwitchableSourceItem(RiverActionPlanBuilder.MAIN_SEQUENCE, GetAnimSequenceForTwoDiceAnimation(main, target, anchorDigitsForSplash, anchorDigitsForFlyer));
        skipSequence = new SwitchableSourceItem(SkipAnimationComponent.SKIP_SEQUENCE, GetSkipAnimSequence(main, target, anchorDigitsForSplash, anchorDigitsForFlyer));
      }
      // The source starts on the main sequence's id, and the skip sequence stays available under
      // its own id.
      var source = new SwitchableActionSource(winSequence.Id, winSequence, skipSequence);
      return new SourceSequenceAction(source);
    }

    /// <summary>
    /// The sequence locks the bottom panel, drops one die at the wheel, and plays its landing and
    /// the digit reveal with restarted sounds. Then it removes the die, restores the wheel sector
    /// and flies the shrinking digit to the win text. It re-enables controls, plays the end splash
    /// while setting the total win, and finally removes the feature.
    /// </summary>
    public List<AbstractIntervalAction> GetAnimSequenceForOneDiceAnimation(SceneObject flyFrom, SceneObject flyTo,
      SceneObject anchorDigitsForFlyer, SceneObject anchorDigitsForSplash)
    {
      //Начинаем анимацию
      var animDicesCurrentIndex = _multiplyAmount - 1;
      // Dice are indexed by multiplier minus one and digit texts by multiplier minus two. For a
      // multiplier of 3 that means die 2 and digit text 1, so digit text 0 belongs to multiplier
      // 2.
      var digitWidgetCurrentIndex = _multiplyAmount - 2;
      var currentWinAnim = _popupScene.MultiplierWinTextArr[digitWidgetCurrentIndex];

      var actionResult = new List<AbstractIntervalAction>();
      // Locks the bottom panel before any movement; it is unlocked again only after the digit has
      // reached the win text.
      actionResult.Add(new FuncAction(() => { _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing); }));

      //опускаем куб
      actionResult.Add(CalculatePositionsForOneDice(flyFrom, currentWinAnim, animDicesCurrentIndex));

      // уже можно нажимать кнопку скип
      actionResult.Add(new FuncAction(() => { _bottomPanelComponent.SkipButtonPresenter.Enable(); }));

      //иконка растворяется
      actionResult.Add(HideWheelPrizeSectorAction());
      
      //останавливаем анимацию цифр в ожидании опускания кубика
      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("default"); }));
      // Each sound gets off followed by play, which restarts it even if it is still in its play
      // state from an earlier run.
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("play"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("play"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.DiceStartAnim.PostStateMachineEvent("show"); }));
      var anim = _popupScene.DicesArr[animDicesCurrentIndex];
      // Waits for the die's win_0 state; during that time the shared start effect is showing under
      // this die's holder.
      actionResult.Add(anim.GetStateMachineAction("win_0"));
      actionResult.Add(new FuncAction(() => { _popupScene.DiceStartAnim.PostStateMachineEvent("default"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("play"); }));
      // The digit reveal waits for win_start to finish before the coin splash begins.
      actionResult.Add(currentWinAnim.GetStateMachineAction("win_start"));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("play"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SplashCoinsStart.PostStateMachineEvent("show"); }));

      actionResult.Add(new EmptyAction(WaitAfterSplashTime));

      //dispose dices
      actionResult.Add(new FuncAction(() =>
      {
        // Takes the die out of the scene once the splash pause has elapsed, so it is no longer
        // visible when the wheel sector returns.
        _popupScene.DicesArr[animDicesCurrentIndex].SceneParent.RemoveChild(_popupScene.DicesArr[animDicesCurrentIndex]);
      }));

      //Показываем иконку обратно
      actionResult.Add(ShowWheelPrizeSectorAction());
      actionResult.Add(new EmptyAction(WaitAfterSplashTime));
      // Puts the digit into its flying state before the parallel scale and move.
      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("win_static_flying"); }));

      actionResult.Add(GetScaleMoveAction(currentWinAnim, anchorDigitsForFlyer));
      
      actionResult.Add(new FuncAction(() =>
      {
        // Skip is turned off only after the flight, so a skip can interrupt any step up to this
        // point.
        _bottomPanelComponent.SkipButtonPresenter.DisableSkip();
      }));

      actionResult.Add(new FuncAction(() => { _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }));

      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("default"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("off"); }));

      // The end splash and the total-win update start together, and the step lasts as long as the
      // splash's show state.
      var endAnimActions = new ParallelAction(GetSplashCoinsEndAnimation(anchorDigitsForSplash),
                                                    new FuncAction(() => _bottomPanelComponent
                                                      .SetTotalWin(_featureSwitcher.RandomMultiplierWinAmount)));

      actionResult.Add(endAnimActions);
      actionResult.Add(new FuncAction(() =>
      {
        RemoveFeature();
      }));

      return actionResult;
    }

    /// <summary>
    /// Same shape as the one-die sequence, but two dice land. The first always comes from slot 0,
    /// the start effect is re-parented from the first die's holder to the second's, and both dice
    /// are removed after the splash.
    /// </summary>
    public List<AbstractIntervalAction> GetAnimSequenceForTwoDiceAnimation(SceneObject flyFrom, SceneObject flyTo,
      SceneObject anchorDigitsForFlyer, SceneObject anchorDigitsForSplash)
    {
      //Начинаем анимацию
      var animDicesCurrentIndex = _multiplyAmount - 2;
      // Here the die and the digit share the index multiplier minus two. A multiplier of 2 uses
      // the dedicated Dice00 die and holder because slot 0 already holds the first die; for 7 the
      // second die is slot 5.
      var digitWidgetCurrentIndex = _multiplyAmount - 2;
      var currentWinAnim = _popupScene.MultiplierWinTextArr[digitWidgetCurrentIndex];
      var secondDiceToShow = _multiplyAmount == 2 ? _popupScene.Dice00 : _popupScene.DicesArr[animDicesCurrentIndex];
      var secondDiceAnimHolder = _multiplyAmount == 2
        ? _popupScene.Dice00AnimHolder
        : _popupScene.DiceAnimHolderArr[animDicesCurrentIndex];


      var actionResult = new List<AbstractIntervalAction>();
      actionResult.Add(new FuncAction(() => { _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing); }));
      actionResult.Add(CalculatePositionsForTwoDice(flyFrom, currentWinAnim, secondDiceToShow));

      // уже можно нажимать кнопку скип
      actionResult.Add(new FuncAction(() => { _bottomPanelComponent.SkipButtonPresenter.Enable(); }));

      //иконка растворяется
      actionResult.Add(HideWheelPrizeSectorAction());


      //останавливаем анимацию цифр в ожидании опускания кубика
      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("default"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("play"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("play"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.DiceStartAnim.PostStateMachineEvent("show"); }));
      // The first die in this path is always slot 0, whatever the multiplier.
      actionResult.Add(_popupScene.DicesArr[0].GetStateMachineAction("win_0"));
      actionResult.Add(new FuncAction(() => { _popupScene.DiceStartAnim.PostStateMachineEvent("default"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundDice.PostStateMachineEvent("play"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("play"); }));
      // Moves the start effect under the second die's holder before it is shown again. Both
      // branches resolve to that same holder, since the holder was already chosen from the
      // multiplier.
      actionResult.Add(new FuncAction(() =>
      {
        _popupScene.DiceStartAnim.SceneParent.RemoveChild(_popupScene.DiceStartAnim);
        if (_multiplyAmount == 2)
        {
          _popupScene.Dice00AnimHolder.AddChild(_popupScene.DiceStartAnim);
        }
        else
        {
          secondDiceAnimHolder.AddChild(_popupScene.DiceStartAnim);
        }
      }
        ));
      actionResult.Add(new FuncAction(() => { _popupScene.DiceStartAnim.PostStateMachineEvent("show"); }));
      // The second die plays win_1, not the win_0 used by the first.
      actionResult.Add(secondDiceToShow.GetStateMachineAction("win_1"));
      actionResult.Add(new FuncAction(() => { _popupScene.DiceStartAnim.PostStateMachineEvent("default"); }));
      actionResult.Add(currentWinAnim.GetStateMachineAction("win_start"));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("play"); }));
      

      actionResult.Add(new FuncAction(() => { _popupScene.SplashCoinsStart.PostStateMachineEvent("show"); }));

      actionResult.Add(new EmptyAction(WaitAfterSplashTime));

      //dispose dices
      actionResult.Add(new FuncAction(() => { _popupScene.DicesArr[0].SceneParent.RemoveChild(_popupScene.DicesArr[0]); }));
      // Removes the second die as well, whichever object was chosen for it.
      actionResult.Add(new FuncAction(() => secondDiceToShow.SceneParent.RemoveChild(secondDiceToShow)));

      //Показываем иконку обратно
      actionResult.Add(ShowWheelPrizeSectorAction());
      actionResult.Add(new EmptyAction(WaitAfterSplashTime));
      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("win_static_flying"); }));

      actionResult.Add(GetScaleMoveAction(currentWinAnim, anchorDigitsForFlyer));
      actionResult.Add(new FuncAction(() =>
      {
        _bottomPanelComponent.SkipButtonPresenter.DisableSkip();
      }));

      actionResult.Add(new FuncAction(() => { _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }));
      actionResult.Add(new FuncAction(() => { _popupScene.SoundFlyEffect.PostStateMachineEvent("off"); }));
      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("default"); }));

      var endAnimActions = new ParallelAction(GetSplashCoinsEndAnimation(anchorDigitsForSplash),
                                                    new FuncAction(() => _bottomPanelComponent
                                                      .SetTotalWin(_featureSwitcher.RandomMultiplierWinAmount)));

      actionResult.Add(endAnimActions);
      actionResult.Add(new FuncAction(() =>
      {
        RemoveFeature();
      }));

      return actionResult;
    }

    /// <summary>
    /// The skip sequence restarts the state machines of the sounds, dice, start effect and both
    /// splashes. It then unlocks the skip button and the bottom panel and restores the wheel
    /// sector. Finally it plays the digit reveal, both splashes and the total-win update together,
    /// without the flight.
    /// </summary>
    public List<AbstractIntervalAction> GetSkipAnimSequence(SceneObject flyFrom, SceneObject flyTo,
      SceneObject anchorDigitsForFlyer, SceneObject anchorDigitsForSplash)
    {
      // Only the digit index is needed here, so the skip path works the same whichever dice path
      // it replaces.
      var digitWidgetCurrentIndex = _multiplyAmount - 2;
      var currentWinAnim = _popupScene.MultiplierWinTextArr[digitWidgetCurrentIndex];

      var actionResult = new List<AbstractIntervalAction>();
      actionResult.Add(new FuncAction(() => _popupScene.SoundDice.StateMachine.Restart()));
      actionResult.Add(new FuncAction(() => _popupScene.SoundFlyEffect.StateMachine.Restart()));
      actionResult.Add(new FuncAction(() => _popupScene.Dice00.StateMachine.Restart()));
      actionResult.Add(new FuncAction(() => _popupScene.DiceStartAnim.StateMachine.Restart()));
      actionResult.Add(new FuncAction(() => _popupScene.SplashCoinsStart.StateMachine.Restart()));
      actionResult.Add(new FuncAction(() => _popupScene.SplashCoinsEnd.StateMachine.Restart()));
      actionResult.Add(new FuncAction(() =>
      {
        // Restarts every die in the array, so the skip does not depend on which dice path was
        // chosen.
        foreach (var sceneObject in _popupScene.DicesArr)
        {
          sceneObject.StateMachine.Restart();
        }
      }));
      actionResult.Add(new FuncAction(() => { _bottomPanelComponent.SkipButtonPresenter.DisableSkip(); }));
      actionResult.Add(new FuncAction(() => { _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }));

      //Показываем иконку обратно
      actionResult.Add(ShowWheelPrizeSectorAction());
      // Returns the digit to default first, so its win_start can play from the beginning.
      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("default"); }));
      var endAnimActions = new ParallelAction(currentWinAnim.GetStateMachineAction("win_start"),
                                                    new FuncAction(() => { _popupScene.SplashCoinsStart.PostStateMachineEvent("show"); }),
                                                    GetSplashCoinsEndAnimation(anchorDigitsForSplash),
                                                    new FuncAction(() => _bottomPanelComponent
                                                      .SetTotalWin(_featureSwitcher.RandomMultiplierWinAmount)));
      actionResult.Add(endAnimActions);
      // Resets the digit after the parallel block, and the feature is removed last, as in the main
      // sequences.
      actionResult.Add(new FuncAction(() => { currentWinAnim.PostStateMachineEvent("default"); }));
      actionResult.Add(new FuncAction(() => { RemoveFeature();}));
      return actionResult;
    }
    
    /// <summary>
    /// Returns an action that does the positioning when it runs. It places the die, the digit and
    /// the start splash at the wheel holder's point converted into popup-local coordinates, and
    /// moves the shared start effect under this die's holder.
    /// </summary>
    private AbstractIntervalAction CalculatePositionsForOneDice(SceneObject flyFrom, SceneObject currentWinAnim, int animDicesCurrentIndex)
    {
      return new FuncAction(() =>
      {
        _popupScene.DicesArr[animDicesCurrentIndex].Model.Position =
           _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(flyFrom.Model.WorldPosition);

        _popupScene.DiceStartAnim.SceneParent.RemoveChild(_popupScene.DiceStartAnim);
        _popupScene.DiceAnimHolderArr[animDicesCurrentIndex].AddChild(_popupScene.DiceStartAnim);

        currentWinAnim.Model.Position = _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(flyFrom.Model.WorldPosition);

        _popupScene.SplashCoinsStart.Model.Position = _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(flyFrom.Model.WorldPosition);
      });
    }

    /// <summary>
    /// Works like the one-die positioning, but the first die is always slot 0 and the second die is
    /// placed at the same point. The start effect begins under slot 0's holder.
    /// </summary>
    private AbstractIntervalAction CalculatePositionsForTwoDice(SceneObject flyFrom, SceneObject currentWinAnim, SceneObject secondDiceToShow)
    {
      return new FuncAction(() =>
      {
        _popupScene.DicesArr[0].Model.Position =
          _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(flyFrom.Model.WorldPosition);

        _popupScene.DiceStartAnim.SceneParent.RemoveChild(_popupScene.DiceStartAnim);
        _popupScene.DiceAnimHolderArr[0].AddChild(_popupScene.DiceStartAnim);

        secondDiceToShow.Model.Position =
          _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(flyFrom.Model.WorldPosition);

        currentWinAnim.Model.Position = _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(flyFrom.Model.WorldPosition);

        _popupScene.SplashCoinsStart.Model.Position = _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(flyFrom.Model.WorldPosition);
      });
     
      
    }

    /// <summary>
    /// Starts the scale inside a FuncAction, which completes at once, and runs it alongside the
    /// move. With both set to FlyTime, the digit ends at half size on the given anchor.
    /// </summary>
    private AbstractIntervalAction GetScaleMoveAction(SceneObject currentWinAnim, SceneObject anchorDigitsForFlyer)
    {
      return new ParallelAction( new FuncAction(() =>
      {
        currentWinAnim.ScaleTo(new Vector2D(FinishingFlyerScale, FinishingFlyerScale), FlyTime);
      }
        ), currentWinAnim.GetMoveAction(anchorDigitsForFlyer, FlyTime));
    }

    /// <summary>
    /// Sets up the end splash and shows it, then waits for the show state's duration. That duration
    /// is read when this action is built, not when the splash plays.
    /// </summary>
    private AbstractIntervalAction GetSplashCoinsEndAnimation(SceneObject anchorDigitsForSplash)
    {
      return new SequenceAction(new FuncAction(() =>
      {
        _popupScene.SplashCoinsEnd.Model.Scale = new Vector2D(FinishingFlyerScale, FinishingFlyerScale);
        // Refreshes the anchor's world position from its parent's model before converting that
        // position into the splash parent's local space.
        anchorDigitsForSplash.Model.CalculateWorldParams(anchorDigitsForSplash.SceneParent.Model);
        _popupScene.SplashCoinsEnd.Model.Position =
          _popupScene.SplashCoinsEnd.SceneParent.TransformWorldToLocal(anchorDigitsForSplash.Model.WorldPosition);
        _popupScene.SplashCoinsEnd.PostStateMachineEvent("show");
      }), new EmptyAction().WithDuration(_popupScene.SplashCoinsEnd.FindStateDuration("show")));
   
    }

    /// <summary>
    /// Hides the wheel prize sector and starts the wheel frame's play animation.
    /// ShowWheelPrizeSectorAction undoes both.
    /// </summary>
    private AbstractIntervalAction HideWheelPrizeSectorAction()
    {
      return new FuncAction(() =>
        {
          _wheelOfFeaturesComponent.HideWheelPrizeSector();
          _frameOnWheel.PostStateMachineEvent("play");
        });
    }

    /// <summary>
    /// Every main and skip sequence runs this, so the wheel sector always comes back before the
    /// feature is removed.
    /// </summary>
    private AbstractIntervalAction ShowWheelPrizeSectorAction()
    {
      return
        new FuncAction(() =>
        {
          _wheelOfFeaturesComponent.ShowWheelPrizeSector();
          _frameOnWheel.PostStateMachineEvent("default");
        });
    }
  }
}
