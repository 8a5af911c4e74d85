/*
 * Drives a progress panel that counts a special reel icon: for each group of that icon found on
 * the stopped reels, a point flies to a slider, the slider advances one step, and when the count
 * reaches the maximum a celebration plays and the panel resets. OnInitialize finds the scene
 * objects, OnStart hooks slot and state-machine events, and OnInitGameEntered seeds points,
 * maximum and prize pool from the response's progressive state. CreateProgressBarAnimation turns a
 * spin response into one action series for the caller to run. Those actions read and write the
 * shared _points, panel objects and _activePanel. _activePanel picks which layout (0 normal, 1
 * wide) the Slider and ProgressBar lookups use, and AdjustPanel redraws after any layout or
 * free-spin change.
 */
using NreProgressiveState = BRITEVEX.GameNRE.Model.NreProgressiveState;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Input;
using Evtero.InterpolateFunctions;
using Evtero.Scene;
using Evtero.State;
using Evtero.States;
using Evtero.SceneV2.Widgets;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using ReelsEngine.Components.Services;
using ReelsEngine.Effects;
using ReelsEngine.Presentation;
using ReelsEngine.PCL;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
   class ProgressPanelComponent : SlotComponentBase
   {
      /// <summary>
      /// Index into the per-layout lists _slider and _progressBar: 1 is the wide layout, 0 the
      /// normal one. SetSizePanel or ViewPortOffsetChanged may switch it to 0.
      /// </summary>
      protected int _activePanel = 1;
      /// <summary>
      /// Raised from a WaitAction inside the win series once progress reaches _pointsMax; the
      /// series' Skip flag is set only after all subscribers have completed.
      /// </summary>
      readonly SYDENOR.Common.Utils.AsyncEvent<SpinResponseEx> _progressReached = new SYDENOR.Common.Utils.AsyncEvent<SpinResponseEx>();

      protected readonly MachinesEventAggregator _eventAggregator;
      protected readonly ProgressPaneldBalanceComponent _balanceComponent;
      protected readonly ProgressPanelConstants _panelConstants;
      protected float _treasureIconDuration;

      protected Evtero.Vector2D _iconsHolderOffset;
      /// <summary>
      /// Flying point objects and their fly durations, kept index-aligned: entry i of
      /// _pointFlyDuration belongs to entry i of _pointsFly.
      /// </summary>
      protected readonly List<Evtero.Scene.SceneObject> _pointsFly = new List<Evtero.Scene.SceneObject>();
      protected readonly List<float> _pointFlyDuration = new List<float>();

      protected Evtero.Vector2D _pointOffset;
      protected Evtero.Scene.SceneObject _panel;
      List<Evtero.Scene.SceneObject> _slider;

      protected List<Evtero.Scene.SceneObject> _finish;

      List<ProgressBar> _progressBar;
      List<Evtero.Scene.TextSceneObject> _pointsText;
      List<Evtero.Scene.SceneObject> _prizeCoins;
      protected List<Evtero.Scene.TextSceneObject> _totalWinText;

      Evtero.Scene.TextSceneObject _maxPointsText;
      Evtero.Scene.SceneObject _tooltip;
      bool _isTooltipShowed;

      /// <summary>
      /// Progress currently shown, in the range 1.._pointsMax while counting; ResetProgressPanel
      /// draws 0 without changing this field.
      /// </summary>
      protected int _points;
      protected int _pointsMax;
      protected double _prizePool;

      protected int _currentSliderStateIndex;
      protected int _sliderStatesCount;

      protected bool _panelDisabled;

      protected virtual bool IsPanelWide => _activePanel == 1;
      protected Evtero.Scene.SceneObject Slider => _slider[_activePanel];
      ProgressBar ProgressBar => _progressBar[_activePanel];

      protected Evtero.Actions.AbstractIntervalAction _progressBarAnimation;
      protected Evtero.Entities.Entity _lastAnimationEntity;

      /// <summary>
      /// Forwards subscriptions to the async event, so handlers returning a Task are awaited when
      /// it fires.
      /// </summary>
      public event Func<SpinResponseEx, Task> ProgressReached
      {
         add { _progressReached.Fired += value; }
         remove { _progressReached.Fired -= value; }
      }

      protected ScreenController _screenController;

      protected ProgressPanelComponent(
         MachinesEventAggregator eventAggregator,
         ProgressPaneldBalanceComponent balanceComponent,
         ProgressPanelConstants panelConstants,
         ScreenController screenController)
      {
         _eventAggregator = eventAggregator;
         _balanceComponent = balanceComponent;
         _panelConstants = panelConstants;
         _screenController = screenController;
      }

      /// <summary>
      /// Resolves every scene object the panel needs. _panel must be found before the FindAllById
      /// calls on it, and _slider before the finish loop indexes into it.
      /// </summary>
      protected override void OnInitialize()
      {
         Evtero.Scene.SceneObject rootScene = GameEnvironment.RootScene;

         _iconsHolderOffset = rootScene.BFSearch<Evtero.Scene.SceneObject>(_panelConstants.IconsHolder).Model.Position;
         _panel = rootScene.BFSearch<Evtero.Scene.SceneObject>(_panelConstants.ProgressPanel);

         var pointFlyAnimation = rootScene.BFSearch<Evtero.Scene.SceneObject>(_panelConstants.PointFly);
         // A single unindexed fly object is used when present. Otherwise indexed copies are
         // collected, at most one per slot column, stopping at the first missing index.
         if (pointFlyAnimation != null)
         {
            _pointsFly.Add(pointFlyAnimation);
            _pointFlyDuration.Add(pointFlyAnimation.FindStateDuration(_panelConstants.PointFlyDuration));
         }
         else
         {
            for (var i = 0; i < Params.SlotColumns; i++)
            {
               var stateName = GetIndexedStateName(_panelConstants.PointFly, i);
               var animation = rootScene.BFSearch<Evtero.Scene.SceneObject>(stateName);
               if (animation == null)
               {
                  break;
               }

               _pointsFly.Add(animation);
               _pointFlyDuration.Add(animation.FindStateDuration(_panelConstants.PointFlyDuration));
            }
         }
         _slider = _panel.FindAllById<Evtero.Scene.SceneObject>(_panelConstants.Slider);
         _finish = _panel.FindAllById<Evtero.Scene.SceneObject>(_panelConstants.FinishObject);

         var sceneObject = _slider[0];
         // When the plain move state is missing, indexed move states are probed by name until one
         // is not found.
         if (sceneObject.StateMachine.FindStateById(_panelConstants.SliderMoveAnimation) == null)
         {
            var ind = 0;
            AbstractState state;
            do
            {
               state = sceneObject.StateMachine.FindStateById(_panelConstants.SliderMoveAnimation + _panelConstants.DigitDelimiter + ind++);
            } while (state != null);
            _sliderStatesCount = ind;
         }

         // Each finish object needs a slider at the same index. Finish objects start untouchable;
         // UpdateTooltipActive turns touch on later.
         for (var i = 0; i < _finish.Count; i++)
         {
            _finish[i].TouchUp += OnTouchUp;
            _finish[i].IsTouchable = false;

            var finishObject = _finish[i];
            var state = finishObject.StateMachine.FindStateById(_panelConstants.FinishMoveAnimation);
            var moveAnimation = state.EnterAction;
            var duration = moveAnimation.Duration;
            // The finish move is time-scaled by slider move duration over its own duration. For
            // example, a 0.5 slider move and a 1.0 finish move give a TimeScale of 0.5.
            moveAnimation.TimeScale = _slider[i].FindStateDuration(GetSliderMoveStateName(0)) / duration;
         }

         _progressBar = _panel.FindAllById<ProgressBar>(_panelConstants.ProgressBar);
         _pointsText = _panel.FindAllById<Evtero.Scene.TextSceneObject>(_panelConstants.PointsText);
         _prizeCoins = _panel.FindAllById<Evtero.Scene.SceneObject>(_panelConstants.PrizeCoin);
         _totalWinText = _panel.FindAllById<Evtero.Scene.TextSceneObject>(_panelConstants.TotalWinText);
         _maxPointsText = _panel.FindById<Evtero.Scene.TextSceneObject>(_panelConstants.MaxPointsText);
         _tooltip = rootScene.BFSearch<Evtero.Scene.SceneObject>(_panelConstants.TooltipName);

         // The point start offset is read from the icon template at position 0. If that template
         // has no PointStart child, _pointOffset keeps its default value.
         var sceneIcon = GameEnvironment.IconModel.Icon(0, ProgressPanelConstants.IconIndex, false);
         var iconPosition = sceneIcon.BFSearch<Evtero.Scene.SceneObject>(_panelConstants.PointStart);
         if (iconPosition != null)
         {
            _pointOffset = iconPosition.Model.Position;
         }

         SetSizePanel();
      }

      /// <summary>
      /// At 4:3 or narrower, the normal layout is fixed and drawn at once. On wider screens no
      /// drawing happens here; the layout is chosen whenever ViewPortOffsetReplay publishes an
      /// offset.
      /// </summary>
      protected virtual void SetSizePanel()
      {
         if (_screenController.ScreenRatio.Ratio <= AspectRatio.Aspect4X3.Ratio)
         {
            _activePanel = 0;
            AdjustPanel();
            return;
         }

         _eventAggregator.ViewPortOffsetReplay.WeakSubscribe(this, (o, p) => o.ViewPortOffsetChanged(p));
      }

      /// <summary>
      /// Toggles the tooltip. It only receives touches while finish objects are touchable, which
      /// the Idle, Stop and free-spin handlers control.
      /// </summary>
      void OnTouchUp(SceneObject sceneObject, Touch touch, Touch arg3)
      {
         if (_isTooltipShowed)
         {
            HideTooltip();
         }
         else
         {
            ShowTooltip();
         }
      }

      /// <summary>
      /// Leaving Idle to make a spin request hides an open tooltip.
      /// </summary>
      void IdleToMakeRequestOnTriggered(Evtero.Events.Event @event)
      {
         if (_isTooltipShowed)
         {
            HideTooltip();
         }
      }

      /// <summary>
      /// A positive viewport offset selects the normal layout, and zero or a negative offset
      /// selects the wide one. Screens at 4:3 or narrower always get the normal layout whatever the
      /// offset is.
      /// </summary>
      protected virtual void ViewPortOffsetChanged(float offset)
      {
         if (_screenController.ScreenRatio.Ratio <= AspectRatio.Aspect4X3.Ratio)
         {
            _activePanel = 0;
         }
         else
         {
            _activePanel = offset > 0 ? 0 : 1;
         }

         AdjustPanel();
      }

      /// <summary>
      /// The treasure icon duration is the duration of the special icon's action stored under the
      /// empty key. Both fly builders use it as the wait before a point leaves the icon.
      /// </summary>
      protected override void OnStart()
      {
         var duration = GameEnvironment.ReelEngine.IconModel.Icon(0, ProgressPanelConstants.IconIndex, true).Actions[string.Empty].Duration;
         _treasureIconDuration = duration;

         var state = GameEnvironment.SlotState;
         state.StartFreeSpins += OnStartFreeSpins;
         state.StopFreeSpins += OnStopFreeSpins;
         StateMachine.InitGame.ParamedEntered += OnInitGameEntered;
         StateMachine.MakeRequest.ParamedEntered += OnMakeRequest;

         StateMachine.IdleToMakeRequest.Triggered += IdleToMakeRequestOnTriggered;
         StateMachine.Idle.Entered += IdleOnEntered;
         StateMachine.Idle.Exited += IdleOnExited;
         StateMachine.Stop.Entered += StopOnEntered;
      }

      /// <summary>
      /// Re-enables tooltip touches when a spin stops, except during free spins, where the panel is
      /// disabled.
      /// </summary>
      void StopOnEntered()
      {
         if (_panelDisabled)
            return;

         UpdateTooltipActive(true);
      }

      void IdleOnExited()
      {
         UpdateTooltipActive(false);
      }

      /// <summary>
      /// Removes itself on the first call, so the tooltip opens automatically only on the first
      /// Idle. Later Idle entries just get touches back through StopOnEntered.
      /// </summary>
      void IdleOnEntered()
      {
         StateMachine.Idle.Entered -= IdleOnEntered;
         UpdateTooltipActive(true);
         ShowTooltip();
      }

      /// <summary>
      /// Removes the same handlers OnStart added. IdleOnEntered may already be gone, which a -= on
      /// a delegate tolerates.
      /// </summary>
      protected override void OnStop()
      {
         var state = GameEnvironment.SlotState;
         state.StartFreeSpins -= OnStartFreeSpins;
         state.StopFreeSpins -= OnStopFreeSpins;
         StateMachine.InitGame.ParamedEntered -= OnInitGameEntered;
         StateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;

         StateMachine.IdleToMakeRequest.Triggered -= IdleToMakeRequestOnTriggered;
         StateMachine.Idle.Entered -= IdleOnEntered;
         StateMachine.Idle.Exited -= IdleOnExited;
         StateMachine.Stop.Entered -= StopOnEntered;
      }

      /// <summary>
      /// Both show and hide do nothing without a tooltip object. The show event matches the current
      /// layout width.
      /// </summary>
      void ShowTooltip()
      {
         if (_tooltip == null)
            return;

         _isTooltipShowed = true;

         _tooltip.PostStateMachineEvent(IsPanelWide
            ? _panelConstants.TooltipWideShow
            : _panelConstants.TooltipNormalShow);
      }

      void HideTooltip()
      {
         if (_tooltip == null)
            return;

         _isTooltipShowed = false;

         _tooltip.PostStateMachineEvent(_panelConstants.TooltipHide);
      }

      /// <summary>
      /// Refreshes only the prize pool and coin animation on each request outside free spins.
      /// Points are left for CreateProgressBarAnimation.
      /// </summary>
      void OnMakeRequest(SpinResponseEx current, SpinResponseEx previous)
      {
         if (GameEnvironment.SlotState.IsFreespins)
         {
            return;
         }

         var state = GetProgressState(current);
         UpdatePrizeText(state);
      }

      /// <summary>
      /// Free spins disable the panel, close the tooltip and block touches until OnStopFreeSpins
      /// re-enables drawing. Touches return on the next Stop entry.
      /// </summary>
      protected virtual void OnStartFreeSpins(SpinResponseEx obj)
      {
         _panelDisabled = true;
         HideTooltip();
         UpdateTooltipActive(false);
         AdjustPanel();
      }

      void OnStopFreeSpins(SpinResponseEx obj)
      {
         _panelDisabled = false;
         AdjustPanel();
      }

      /// <summary>
      /// Touch is switched on all finish objects, and only when a tooltip exists to toggle.
      /// </summary>
      void UpdateTooltipActive(bool enable)
      {
         if (_tooltip == null)
            return;

         foreach (var sceneObject in _finish)
         {
            sceneObject.IsTouchable = enable;
         }
      }

      /// <summary>
      /// Picks one of four panel events from layout width and disabled state. It re-posts an open
      /// tooltip so its width matches the new layout, then redraws bar, points text and prize from
      /// the stored fields.
      /// </summary>
      protected virtual void AdjustPanel()
      {
         string targetAction;

         if (IsPanelWide)
         {
            targetAction = _panelDisabled
               ? _panelConstants.PanelWideDisabled
               : _panelConstants.PanelWide;
         }
         else
         {
            targetAction = _panelDisabled
               ? _panelConstants.PanelNormalDisabled
               : _panelConstants.PanelNormal;
         }

         _panel.PostStateMachineEvent(targetAction);

         if (_isTooltipShowed)
            ShowTooltip();

         SetProgressValue(_points);
         SetProgressText(_points);
         SetPrizeText(_prizePool);
      }

      void UpdatePrizeText(NreProgressiveState progressiveState)
      {
         _prizePool = progressiveState.coinsPrizePool;
         SetPrizeText(_prizePool);

         foreach (var sceneObject in _prizeCoins)
         {
            sceneObject.PostStateMachineEvent(_panelConstants.PrizeCoinSpinAnimation);
         }
      }

      /// <summary>
      /// Copies the progressive state into the fields and redraws. The previous response is not
      /// used, which lets CreateProgressBarAnimation call it with null to resync.
      /// </summary>
      protected void OnInitGameEntered(SpinResponseEx current, SpinResponseEx previous)
      {
         var progressiveState = GetProgressState(current);

         _points = progressiveState.currentProgress;
         _pointsMax = progressiveState.progressiveSize;
         _prizePool = progressiveState.coinsPrizePool;
         // A game that starts with free spins pending starts with the panel disabled.
         _panelDisabled = current.FreeSpins.Count > 0;

         if (_maxPointsText != null)
         {
            _maxPointsText.Text = _pointsMax.ToString();
         }

         AdjustPanel();
      }

      /// <summary>
      /// Returns an action series for the caller to run, or an EmptyAction when nothing needs
      /// animating. _points is updated immediately, while the visuals change only as the series
      /// runs.
      /// </summary>
      public virtual Evtero.Actions.AbstractIntervalAction CreateProgressBarAnimation(
         SpinResponseEx response,
         IReelSoundModel sounds)
      {
         // While free spins are underway, meaning they have begun and the count differs from the
         // total, no panel animation is built.
         if (response.FreeSpins.IsBegin && response.FreeSpins.Count != response.TotalFreeSpins)
         {
            return new EmptyAction();
         }

         var progressiveState = GetProgressState(response);

         // With no progress change, only a prize pool change beyond the 0.01 threshold triggers a
         // full resync of fields, panel and balance, with no animation.
         var needUpdate = _points != progressiveState.currentProgress;
         if (!needUpdate)
         {
            var prizePoolDiff = _prizePool - progressiveState.coinsPrizePool;
            if (!prizePoolDiff.IsInsignificant(0.01))
            {
               OnInitGameEntered(response, null);
               _balanceComponent.UpdateBalance(response.UserStatus.Balance);
            }
            return new EmptyAction();
         }

         var startPoints = _points;
         _points = progressiveState.currentProgress;

         var reels = response.ViewReels;
         var iconAnimationIndex = 0;
         var actions = new List<AbstractIntervalAction>();
         // The disable step is queued first so the bottom panel is blocked while the series plays.
         // If no win items are found, the list is dropped and this step never runs.
         DisableBottomPanel(actions);

         var winItems = FindWinItems(reels);
         // If the old count plus the found items does not reach the new progress, the start is
         // rederived from the new value and drawn at once. Example: max 10, new progress 1, two
         // items gives 1-2 = -1, so the start is 10 + -1 = 9, and the items then step to 10 and
         // wrap to 1.
         if (_points != startPoints + winItems.Count)
         {
            var points = _points - winItems.Count;
            startPoints = points >= 0 ? points : _pointsMax + points;

            SetProgressValue(startPoints);
            SetProgressText(startPoints);
         }

         // In along mode all points fly together in one action before the per-item steps. Per-item
         // flights are skipped in ProcessWinItem.
         if (_panelConstants.PointFlyAlong)
         {
            actions.Add(BuildAlongTreasureAnimation(reels));
         }

         foreach (var item in winItems)
         {
            ProcessWinItem(item, actions, response, ref iconAnimationIndex, ref startPoints);
         }

         // Closing steps run after every item: bottom panel back on, balance added, and the
         // start-spin sound faded out. Only this path stores the series in _progressBarAnimation.
         if (winItems.Count > 0)
         {
            EnableBottomPanel(actions);
            actions.Add(_balanceComponent.BuildAddBalanceAction(response));
            actions.Add(ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()));

            _progressBarAnimation = new SeriesAction(actions);
            return _progressBarAnimation;
         }

         return new Evtero.Actions.EmptyAction();
      }

      /// <summary>
      /// Appends the steps for one found icon group. treasureIndex advances only in per-item fly
      /// mode, and oldPoints carries the running count across items.
      /// </summary>
      protected virtual void ProcessWinItem(
         Tuple<int, int> item,
         List<AbstractIntervalAction> actions,
         SpinResponseEx response,
         ref int treasureIndex,
         ref int oldPoints)
      {
         if (!_panelConstants.PointFlyAlong)
         {
            actions.Add(BuildTreasureAnimation(treasureIndex++, item.Item1, item.Item2));
         }

         actions.Add(BuildShipWinAnimation());

         // Wraps past the maximum back to 1. With max 10, a count of 10 becomes 11 and is reset to
         // 1.
         if (++oldPoints > _pointsMax)
         {
            oldPoints = 1;
         }

         actions.Add(BuildProgressIncreaseAnimation(oldPoints));

         // Reaching exactly the maximum appends the celebration, then a wait released by
         // ProgressReached subscribers, then the panel reset.
         if (oldPoints == _pointsMax)
         {
            // Win Celebration animation
            actions.Add(BuildCastleWinAnimation());
            actions.Add(CreateWaitAction(response));
            actions.Add(new FuncAction(ResetProgressPanel));
         }
      }

      /// <summary>
      /// Scans reels in order, emitting one (reel, row) tuple each time the running count of
      /// matching cells reaches IconSize. The counter is not reset between reels.
      /// </summary>
      protected static List<Tuple<int, int>> FindWinItems(List<List<int>> reels)
      {
         var counter = 0;

         var winItems = new List<Tuple<int, int>>();
         for (var i = 0; i < reels.Count; i++)
         {
            for (var j = 0; j < reels[i].Count; j++)
            {
               if (reels[i][j] == ProgressPanelConstants.IconIndex)
               {
                  counter++;
                  if (counter >= ProgressPanelConstants.IconSize)
                  {
                     // if iconSize > 1 then icon for animation at 1st position, iconSize - nth position.
                     var n = ProgressPanelConstants.IconSize > 1 ? j - counter + 1 : j;
                     winItems.Add(new Tuple<int, int>(i, n));
                     counter = 0;
                  }
               }
            }
         }

         return winItems;
      }

      /// <summary>
      /// Draws zero progress, zero points and zero prize, and returns the slider to its static
      /// state. _points, _pointsMax and _prizePool are left as they are.
      /// </summary>
      protected virtual void ResetProgressPanel()
      {
         SetProgressValue(0);
         SetProgressText(0);
         SetPrizeText(0);

         Slider.PostStateMachineEvent(GetSliderDefaultStateName(0));
      }

      /// <summary>
      /// Queues the event-publishing overload as an action, so the panel is toggled when the series
      /// reaches it rather than now.
      /// </summary>
      protected virtual void EnableBottomPanel(List<AbstractIntervalAction> actions)
      {
         actions.Add(new FuncAction(EnableBottomPanel));
      }

      protected virtual void DisableBottomPanel(List<AbstractIntervalAction> actions)
      {
         actions.Add(new FuncAction(DisableBottomPanel));
      }

      /// <summary>
      /// Builds one icon-to-slider flight: play the icon sound and animation, wait the icon's
      /// duration, then hide, place and launch the fly object toward the slider. With no stopped
      /// entity at that cell it yields an empty action.
      /// </summary>
      protected virtual AbstractIntervalAction BuildTreasureAnimation(int treasureIndex, int reel, int line)
      {
         var iconAnimated = GameEnvironment.ReelEngine.GetStopedEntity(reel, line);
         if (iconAnimated == null)
         {
            return new EmptyAction();
         }

         var position = iconAnimated.Get<Evtero.Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
         var iconSound = GameEnvironment.IconModel.GetIconSound(ProgressPanelConstants.IconIndex);

         // Fly objects are reused in rotation. With two objects, items 0, 1 and 2 use objects 0, 1
         // and 0.
         treasureIndex %= _pointsFly.Count;
         _lastAnimationEntity = iconAnimated; // need for test purpose.
         // The icon position plus point offset is fixed at build time, and the holder offset is
         // added when the action runs. The slider target is likewise captured now, so a later
         // layout switch does not redirect this flight.
         position += _pointOffset;
         var slider = Slider;

         return new Evtero.Actions.SeriesAction(
            ActionPlans.Sounds.Stop(iconSound),
            ActionPlans.Sounds.Play(iconSound),
            new FuncAction(() => GameEnvironment.ReelEngine.StartAnimation(iconAnimated, string.Empty), false),
            new EmptyAction { Duration = _treasureIconDuration },
            new FuncAction(() => _pointsFly[treasureIndex].PostStateMachineEvent(_panelConstants.PointInvisibleAnimation)),
            new FuncAction(() => _pointsFly[treasureIndex].Model.Position = position + _iconsHolderOffset),
            new FuncAction(() => _pointsFly[treasureIndex].PostStateMachineEvent(_panelConstants.PointFlyAnimation)),
            new MoveToObject(_pointsFly[treasureIndex], slider)
               .WithInterpolateFunction(Evtero.Vector2D.LinearInterpolation)
               .WithDuration(_pointFlyDuration[treasureIndex]));
      }

      /// <summary>
      /// Repeats FindWinItems' scan but starts all flights in parallel after one sound. Groups
      /// beyond the number of fly objects get no flight.
      /// </summary>
      protected virtual AbstractIntervalAction BuildAlongTreasureAnimation(List<List<int>> reels)
      {
         var counter = 0;
         var pointFlyIndex = 0;

         var iconSound = GameEnvironment.IconModel.GetIconSound(ProgressPanelConstants.IconIndex);
         var actionsSeries = new List<AbstractIntervalAction>
         {
            ActionPlans.Sounds.Stop(iconSound),
            ActionPlans.Sounds.Play(iconSound)
         };

         var parallelActions = new List<AbstractIntervalAction>();
         for (var i = 0; i < reels.Count; i++)
         {
            for (var j = 0; j < reels[i].Count; j++)
            {
               if (reels[i][j] == ProgressPanelConstants.IconIndex)
               {
                  counter++;
                  if (counter >= ProgressPanelConstants.IconSize)
                  {
                     // if iconSize > 1 then icon for animation at 1st position, iconSize - nth position.
                     var iconAnimated = GameEnvironment.ReelEngine.GetStopedEntity(i, j - counter + 1);
                     counter = 0;
                     var position = iconAnimated.Get<Evtero.Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
                     position += _pointOffset + _iconsHolderOffset;

                     var pointFlyIndex1 = pointFlyIndex++;
                     if (pointFlyIndex1 < _pointsFly.Count)
                     {
                        parallelActions.Add(BuildTreasureParallelAnimation(iconAnimated, position, pointFlyIndex1));
                     }
                  }
               }
            }
         }

         actionsSeries.Add(new ParallelAction(parallelActions));

         return new SequenceAction(actionsSeries);
      }

      /// <summary>
      /// Same flight as BuildTreasureAnimation but without sound. The position passed in already
      /// includes both offsets, and the slider is read when this action is built.
      /// </summary>
      protected virtual SequenceAction BuildTreasureParallelAnimation(
         Evtero.Entities.Entity animationEntity,
         Evtero.Vector2D position,
         int trIndex)
      {
         return new Evtero.Actions.SequenceAction(
            new FuncAction(() => GameEnvironment.ReelEngine.StartAnimation(animationEntity, string.Empty), false),
            new EmptyAction { Duration = _treasureIconDuration },
            new FuncAction(() => _pointsFly[trIndex].PostStateMachineEvent(_panelConstants.PointInvisibleAnimation)),
            new FuncAction(() => _pointsFly[trIndex].Model.Position = position),
            new FuncAction(() => _pointsFly[trIndex].PostStateMachineEvent(_panelConstants.PointFlyAnimation)),
            new MoveToObject(_pointsFly[trIndex], Slider)
               .WithInterpolateFunction(Evtero.Vector2D.LinearInterpolation)
               .WithDuration(_pointFlyDuration[trIndex]));
      }

      /// <summary>
      /// Plays the slider's win state for its full duration, then returns it to the default state
      /// requested with the win flag.
      /// </summary>
      protected virtual AbstractIntervalAction BuildShipWinAnimation()
      {
         var slider = Slider;
         return new Evtero.Actions.SequenceAction(
            new FuncAction(() => slider.PostStateMachineEvent(_panelConstants.SliderWinAnimation)),
            new EmptyAction { Duration = slider.FindStateDuration(_panelConstants.SliderWinAnimation) },
            new FuncAction(() => slider.PostStateMachineEvent(GetSliderDefaultStateName(0, true))));
      }

      /// <summary>
      /// Animates every finish object but times the wait on the first, so at least one finish
      /// object is required.
      /// </summary>
      protected virtual AbstractIntervalAction BuildCastleWinAnimation()
      {
         return new Evtero.Actions.SequenceAction(
            new FuncAction(() => SetState(_finish, _panelConstants.FinishWinAnimation)),
            new EmptyAction { Duration = _finish.First().FindStateDuration(_panelConstants.FinishWinAnimation) },
            new FuncAction(() => SetState(_finish, _panelConstants.FinishStaticAnimation)));
      }

      /// <summary>
      /// In parallel, it moves the slider, moves the finish objects, sets the text to the new
      /// count, and interpolates the bar from progress - 1 to progress over the slider move
      /// duration. It then returns the slider and finish objects to static. Example: progress 3
      /// animates the bar from 2 to 3.
      /// </summary>
      protected virtual AbstractIntervalAction BuildProgressIncreaseAnimation(int progress)
      {
         return new Evtero.Actions.SequenceAction(
            new Evtero.Actions.ParallelAction(
               new FuncAction(() => Slider.PostStateMachineEvent(GetSliderMoveStateName(progress))),
               new EmptyAction { Duration = Slider.FindStateDuration(GetSliderMoveStateName(progress)) },
               new FuncAction(() => SetState(_finish, _panelConstants.FinishMoveAnimation)),

               // text counter animation
               new FuncAction(() => SetProgressText(progress)),

               // ProgressBar counter Animation
               new InterpolateAction<float>()
                  .WithParameters(Slider.FindStateDuration(GetSliderMoveStateName(progress)), progress - 1, progress, ProgressInterpolation)),
            new FuncAction(() => Slider.PostStateMachineEvent(GetSliderDefaultStateName(progress))),
            new FuncAction(() => SetState(_finish, _panelConstants.FinishStaticAnimation)));
      }

      /// <summary>
      /// Ignores progress and always returns the single move state name, and likewise for the
      /// default state below.
      /// </summary>
      protected virtual string GetSliderMoveStateName(int progress)
      {
         return _panelConstants.SliderMoveAnimation;
      }

      protected virtual string GetSliderDefaultStateName(int progress, bool isWin = false)
      {
         return _panelConstants.SliderStaticAnimation;
      }

      protected string GetIndexedStateName(string nonIndexedName, int index)
      {
         return nonIndexedName + _panelConstants.DigitDelimiter + index;
      }

      /// <summary>
      /// Posts the same state event to each object; an empty sequence posts nothing.
      /// </summary>
      protected static void SetState(IEnumerable<Evtero.Scene.SceneObject> sceneObjects, string stateName)
      {
         foreach (var sceneObject in sceneObjects)
         {
            sceneObject.PostStateMachineEvent(stateName);
         }
      }

      /// <summary>
      /// Callback for the bar tween: each step writes the interpolated value to the active progress
      /// bar and returns it.
      /// </summary>
      protected float ProgressInterpolation(float value1, float value2, float amount)
      {
         var interpolated = MathHelper.LinearInterpolation(value1, value2, amount);
         SetProgressValue(interpolated);

         return interpolated;
      }

      /// <summary>
      /// async void, so the caller does not wait. Skip is set on the wait action only after every
      /// ProgressReached handler's task completes.
      /// </summary>
      protected async void OnProgressReached(SpinResponseEx response, WaitAction action)
      {
         await _progressReached.Fire(response);

         action.Skip = true;
      }

      /// <summary>
      /// The Beginning handler removes itself before firing, so ProgressReached fires at most once
      /// per wait action even if Beginning is raised again.
      /// </summary>
      protected virtual WaitAction CreateWaitAction(SpinResponseEx response)
      {
         var action = new WaitAction();
         Action onBegin = null;
         onBegin = () =>
         {
            action.Beginning -= onBegin;

            OnProgressReached(response, action);
         };
         action.Beginning += onBegin;
         return action;
      }

      protected NreProgressiveState GetProgressState(SpinResponseEx response)
      {
         // Selects the progressive state whose id matches the configured one. First throws
         // InvalidOperationException when the response has none.
         return response.ProgressiveStates.First(state => state.id == _panelConstants.RequiredStateId);
      }

      protected void SetProgressValue(float value)
      {
         // Writes only to the active layout's bar, passing 0 and _pointsMax + 1 alongside the
         // value.
         ProgressBar.Numeric.SetValues(0f, value, _pointsMax + 1);
      }

      protected void SetProgressText(int value)
      {
         // Writes the same count to every points text, in both layouts.
         foreach (var textSceneObject in _pointsText)
         {
            textSceneObject.Text = value.ToString();
         }
      }

      protected virtual void SetPrizeText(double value)
      {
         foreach (var textSceneObject in _totalWinText)
         {
            textSceneObject.Text = value.ToCommaSeparatedStringWithFractional();
         }
      }

      /// <summary>
      /// Publishes to the aggregator immediately. The list overloads above defer these calls into
      /// the action series.
      /// </summary>
      void DisableBottomPanel()
      {
         _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
         _eventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
      }

      void EnableBottomPanel()
      {
         _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
         _eventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
      }
   }
}
