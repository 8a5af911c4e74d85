/*
 * Plays the random-wild feature. A popup is created under "feature_holder", the feature switcher's
 * spin response is scanned for cells holding symbol 13, and the popup icons at those cell indexes
 * are positioned and animated. BuildRandomWildAnimation must run first, because it fills
 * _displayedItems and the per-icon action lists that the main, skip and removal sequences read. It
 * returns a switchable source offering a main sequence and a skip sequence, and both end with the
 * icons static and the wheel prize sector shown. RemoveRandomWildAnimation hides everything,
 * resets the feature type, and removes and disposes the popup.
 */
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.UI;
using System.Collections.Generic;
using Evtero.Actions;
using BRITEVEX.Machines.UI;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Game339.Popups;
using System;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class RiverRandomWildComponent : SlotComponentBase
    {
        private RiverRandomWildPopup _popupScene;
        private readonly MachinesUIFactory _uiFactory;
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly RiverFeatureSwitcherComponent _featureSwitcher;
        private readonly WheelOfFeaturesComponent _wheel;
        private readonly RiverBoatScatterBottomPanelComponent _bottomPanelComponent;
        /// <summary>
        /// Parent of the popup, looked up by id "feature_holder" in OnInitialize.
        /// </summary>
        private SceneObject _popupHolder;
        /// <summary>
        /// Parent that WildAnim is moved under while the feature plays, and whose state machine
        /// gets "play" and "default" around the wheel prize sector.
        /// </summary>
        private SceneObject _wheelHolder;
        /// <summary>
        /// Row-major cell indexes of wild cells from the last PrepareData call.
        /// </summary>
        private List<int> _wildIconPositions;
        /// <summary>
        /// Popup icons shown in the current round, kept so the removal sequence can play their
        /// disappearance.
        /// </summary>
        private readonly List<SceneObject> _displayedItems;
        /// <summary>
        /// Rebuilt on every BuildRandomWildAnimation call, one entry per displayed icon, and read
        /// by the main and skip sequence builders.
        /// </summary>
        private List<AbstractIntervalAction> _apearActions;
        private List<AbstractIntervalAction> _staticActions;
        private List<AbstractIntervalAction> _positionWildIconsActions;

        public RiverRandomWildComponent(
            MachinesUIFactory uiFactory,
            MachinesEventAggregator eventAggregator,
            RiverFeatureSwitcherComponent featureSwitcher,
            WheelOfFeaturesComponent wheel,
            RiverBoatScatterBottomPanelComponent scatterBottomPanelComponent)
        {
            _uiFactory = uiFactory;
            _eventAggregator = eventAggregator;
            _featureSwitcher = featureSwitcher;
            _bottomPanelComponent = scatterBottomPanelComponent;
            _wheel = wheel;

            _popupScene = null;
            _wildIconPositions = new List<int>();
            _displayedItems = new List<SceneObject>();
        }

        protected override void OnInitialize()
        {
            _popupHolder = GameEnvironment.RootScene.FindById<SceneObject>("feature_holder");
            _wheelHolder = GameEnvironment.RootScene.FindById<SceneObject>("wheel_holder");
            SetViewContext(GameViewContext);
            base.OnInitialize();
        }

        /// <summary>
        /// Creates the popup only once and caches it until RemovePopup clears it, so repeated calls
        /// reuse the same instance.
        /// </summary>
        private UIControl CreatePopup()
        {
            if (_popupScene == null)
            {
                _popupScene = _uiFactory.CreateAndInitialize<RiverRandomWildPopup>(ResourceManager);
                _popupHolder.AddChild(_popupScene);
            }

            return _popupScene;
        }

        /// <summary>
        /// WildAnim may have been reparented under _wheelHolder, so it is detached from there
        /// first. The popup is then removed, disposed and nulled so the next CreatePopup builds a
        /// new one.
        /// </summary>
        private void RemovePopup()
        {
            if (_popupScene != null)
            {
                if (_popupScene.WildAnim != null && _popupScene.WildAnim.SceneParent == _wheelHolder)
                {
                    _wheelHolder.RemoveChild(_popupScene.WildAnim);
                }
                _popupHolder.RemoveChild(_popupScene);
            }

            _popupScene.DisposeIfNotNull();
            _popupScene = null;
        }

        public SourceSequenceAction BuildRandomWildAnimation()
        {
            // With no popup or no spin response, the method still returns a playable source: a
            // main sequence holding only an EmptyAction, and no skip sequence.
            if (CreatePopup() == null || _featureSwitcher.GetSpinResponse() == null)
            {
                var emptySourceItem = new SwitchableSourceItem(RiverActionPlanBuilder.MAIN_SEQUENCE, new AbstractIntervalAction[] { new EmptyAction() });
                return new SourceSequenceAction(new SwitchableActionSource(RiverActionPlanBuilder.MAIN_SEQUENCE, new[] { emptySourceItem }));
            }
            PrepareData(_featureSwitcher.GetSpinResponse());

            _displayedItems.Clear();
            // Caps the loop at the number of popup icons. With 4 wild cells and 3 icons, only the
            // first 3 positions found are used.
            int wildIconPositionsCount = Math.Min(_wildIconPositions.Count, _popupScene.RandomWildIcons.Length);
            _popupHolder.Model.CalculateWorldParams(_popupHolder.SceneParent.Model);

            _apearActions = new List<AbstractIntervalAction>(wildIconPositionsCount);
            _staticActions = new List<AbstractIntervalAction>(wildIconPositionsCount);
            _positionWildIconsActions = new List<AbstractIntervalAction>(wildIconPositionsCount);

            // Positions come in scan order, reel by reel and then row by row, so the cap drops
            // wilds on the highest reels first.
            for (var i = 0; i < wildIconPositionsCount; i++)
            {
                int wildIconIndex = _wildIconPositions[i];
                var wildIcon = _popupScene.RandomWildIcons[wildIconIndex];
                _displayedItems.Add(wildIcon);
                _positionWildIconsActions.Add(CalculateWildItemsPositions(wildIcon, wildIconIndex));
                _apearActions.Add(GetWildItemPlay0Action(wildIcon));
                _staticActions.Add(GetWildItemStaticAction(wildIcon));
            }

            // SkipDispose keeps WildAnim alive when it leaves its current parent, so it can be
            // added under _wheelHolder.
            _popupScene.WildAnim.SceneParent.RemoveChild(_popupScene.WildAnim, ComponentRemoveMode.SkipDispose);
            _wheelHolder.AddChild(_popupScene.WildAnim);

            SwitchableSourceItem mainCollectSequenceItem = new SwitchableSourceItem(RiverActionPlanBuilder.MAIN_SEQUENCE, BuildMainRandomWildAnimation());
            SwitchableSourceItem skipCollectSequenceItem = new SwitchableSourceItem(SkipAnimationComponent.SKIP_SEQUENCE, BuildSkipRandomWildAnimation());
            // Registers both sequences under their ids, with the main sequence's id passed first.
            SwitchableActionSource collectFeatureSource = new SwitchableActionSource(mainCollectSequenceItem.Id, new[] { mainCollectSequenceItem, skipCollectSequenceItem });
            return new SourceSequenceAction(collectFeatureSource);
        }

        /// <summary>
        /// Order: disable the bottom panel and enable skip, start WildAnim together with the
        /// delayed fly and the prize-sector hide, settle WildAnim and the fly, place icons, play
        /// appear animations together, show the prize sector, play sounds, then disable skip,
        /// re-enable the panel and hold the icons static.
        /// </summary>
        public List<AbstractIntervalAction> BuildMainRandomWildAnimation()
        {
            AbstractIntervalAction animStartAction = GetWildAnimShowAction();
            AbstractIntervalAction holderFlyStartAction = GetWildAnimFlyShowAction();
            // The fly waits for the length of the Timer's "play" state, read when this list is
            // built.
            AbstractIntervalAction wheelFrameFlyDelayAction = new EmptyAction().WithDuration(GetTimerDuration());
            SequenceAction wildAnimFlyShowAction = new SequenceAction(wheelFrameFlyDelayAction, holderFlyStartAction);
            ParallelAction wildsStartAction = new ParallelAction(animStartAction, wildAnimFlyShowAction, HideWheelPrizeSectorAction());
            ParallelAction apearActionsAction = new ParallelAction(_apearActions);
            AbstractIntervalAction soundStartAction = GetRtWildStartShowAction();
            AbstractIntervalAction wildSoundStartAction = GetWildSoundAction();
            ParallelAction rtStartWildSoundStartAction = new ParallelAction(soundStartAction, wildSoundStartAction);
            AbstractIntervalAction skipWildSoundAction = GetWildSkipSoundAction();
            ParallelAction staticActions = new ParallelAction(_staticActions);
            AbstractIntervalAction showWheelPrizeSectorAction = ShowWheelPrizeSectorAction();

            return new List<AbstractIntervalAction>
            {
                new FuncAction(() => { _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing); }),
                new FuncAction(() =>
                {
                    _bottomPanelComponent.SkipButtonPresenter.Enable();
                }),
                wildsStartAction,
                new ParallelAction(GetWildAnimStaticAction(), GetWildAnimFlySkipAction()),
                new SequenceAction(_positionWildIconsActions),
                apearActionsAction,
                showWheelPrizeSectorAction,
                rtStartWildSoundStartAction,
                skipWildSoundAction,
                new FuncAction(() =>
                {
                    _bottomPanelComponent.SkipButtonPresenter.DisableSkip();
                }),
                new FuncAction(() => { _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }),
                staticActions
            };
        }

        /// <summary>
        /// Restarts every popup state machine instead of playing them, then places the icons, shows
        /// the prize sector and holds the icons static, with no appear animations. It reuses the
        /// same _staticActions and _positionWildIconsActions instances as the main sequence.
        /// </summary>
        public List<AbstractIntervalAction> BuildSkipRandomWildAnimation()
        {
            ParallelAction staticActions = new ParallelAction(_staticActions);
            AbstractIntervalAction showWheelPrizeSectorAction = ShowWheelPrizeSectorAction();

            return new List<AbstractIntervalAction>
            {
                new FuncAction(() => { _popupScene.WildAnim.StateMachine.Restart(); }),
                new FuncAction(() =>
                {
                    _popupScene.WildAnimFly.StateMachine.Restart();
                }),
                new FuncAction(() => { _popupScene.RtWildStart.StateMachine.Restart(); }),
                new FuncAction(() => { _popupScene.RtWildEnd.StateMachine.Restart(); }),
                new FuncAction(() => { _popupScene.WildSound.StateMachine.Restart(); }),
                new FuncAction(() => { _popupScene.Timer.StateMachine.Restart(); }),
                new FuncAction(() =>
                {
                    _bottomPanelComponent.SkipButtonPresenter.DisableSkip();
                }),
                new FuncAction(() => { _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }),
                new SequenceAction(_positionWildIconsActions),
                showWheelPrizeSectorAction,
                staticActions
            };
        }

        /// <summary>
        /// With no popup, returns an EmptyAction. Otherwise the icons disappear in parallel, then
        /// the frame and WildAnim return to "default", then RtWildEnd shows, then the popup is
        /// finished.
        /// </summary>
        public AbstractIntervalAction RemoveRandomWildAnimation()
        {
            if (_popupScene == null)
            {
                return new EmptyAction();
            }

            SequenceAction wildAnimHideAction = new SequenceAction(
                    GetWildsDisapearAction(),
                    new ParallelAction(FrameAnimEnd(), GetWildAnimHideAction()),
                    GetRtWildEndShowAction(),
                    GetFinishPopupAction()
                );

            return wildAnimHideAction;
        }

        private void PrepareData(SpinResponseEx current)
        {
            _wildIconPositions.Clear();
            // Symbol id 13 is the value matched in the view reels.
            _wildIconPositions = GetWildIconIndexPositions(current.ViewReels, 13);
        }

        /// <summary>
        /// viewReels[i] is reel i and j is the row, and the index is j * reelCount + i. With 5
        /// reels, a match on reel 2, row 1 gives 1*5+2 = 7.
        /// </summary>
        private List<int> GetWildIconIndexPositions(List<List<int>> viewReels, int wildIconId)
        {
            List<int> wildIconsIndexes = new List<int>();

            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    if (viewReels[i][j] == wildIconId)
                    {
                        var position = j * viewReels.Count + i;
                        wildIconsIndexes.Add(position);
                    }
                }
            }

            return wildIconsIndexes;
        }

        /// <summary>
        /// Inverts the index from GetWildIconIndexPositions, which holds only while viewReels.Count
        /// equals ReelConfig.ReelCount. With ReelCount 5, index 7 gives x 2 and y 1, so X =
        /// 2*SymbolSize.X + Offset.X and Y = SymbolSize.Y. Y gets no offset.
        /// </summary>
        private Vector2D GetWildIconPosition(int wildIconIndex)
        {
            int x = wildIconIndex % GameEnvironment.ReelConfig.ReelCount;
            int y = wildIconIndex / GameEnvironment.ReelConfig.ReelCount;
            return new Vector2D
            {
                X = x * GameEnvironment.ReelConfig.SymbolSize.X + GameEnvironment.ReelConfig.Offset.X,
                Y = y * GameEnvironment.ReelConfig.SymbolSize.Y
            };
        }

        /// <summary>
        /// Like the helpers below it, posts a state event and then waits that state's duration. The
        /// duration is read from the scene object when the action is built, not when it plays.
        /// </summary>
        private AbstractIntervalAction GetWildItemPlay0Action(SceneObject item)
        {
            return new SequenceAction(
                new FuncAction(() => { item.PostStateMachineEvent("play_0"); }, false),
                new EmptyAction().WithDuration(item.FindStateDuration("play_0")));
        }

        private AbstractIntervalAction GetWildItemStaticAction(SceneObject item)
        {
            return new SequenceAction(
                new FuncAction(() => { item.PostStateMachineEvent("static"); }),
                new EmptyAction().WithDuration(item.FindStateDuration("static")));
        }

        private AbstractIntervalAction GetRtWildEndShowAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.RtWildEnd.PostStateMachineEvent("show"); }),
                new EmptyAction().WithDuration(_popupScene.RtWildEnd.FindStateDuration("show")));
        }

        private AbstractIntervalAction GetRtWildStartShowAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.RtWildStart.PostStateMachineEvent("show"); }, false),
                new EmptyAction().WithDuration(_popupScene.RtWildStart.FindStateDuration("show")));
        }

        private AbstractIntervalAction GetWildAnimShowAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.WildAnim.PostStateMachineEvent("show"); }, false),
                new EmptyAction().WithDuration(_popupScene.WildAnim.FindStateDuration("show")));
        }

        private AbstractIntervalAction GetWildAnimStaticAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.WildAnim.PostStateMachineEvent("static"); }),
                new EmptyAction().WithDuration(_popupScene.WildAnim.FindStateDuration("static")));
        }

        private AbstractIntervalAction GetWildAnimFlyShowAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.WildAnimFly.PostStateMachineEvent("show"); }, false),
                new EmptyAction().WithDuration(_popupScene.WildAnimFly.FindStateDuration("show")));
        }

        private AbstractIntervalAction GetWildAnimFlySkipAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.WildAnimFly.PostStateMachineEvent("default"); }),
                new EmptyAction().WithDuration(_popupScene.WildAnimFly.FindStateDuration("default")));
        }

        private AbstractIntervalAction GetWildSoundAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.WildSound.PostStateMachineEvent("play"); }, false),
                new EmptyAction().WithDuration(_popupScene.WildSound.FindStateDuration("play")));
        }

        private AbstractIntervalAction GetWildSkipSoundAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.WildSound.PostStateMachineEvent("off"); }),
                new EmptyAction().WithDuration(_popupScene.WildSound.FindStateDuration("off")));
        }

        private float GetTimerDuration()
        {
            // Only the Timer's "play" state length is used here; the Timer is not started by this
            // method.
            float spinAnimDuration = _popupScene.Timer.FindStateDuration("play");
            return spinAnimDuration;
        }

        private AbstractIntervalAction GetWildAnimHideAction()
        {
            return new SequenceAction(
                new FuncAction(() => { _popupScene.WildAnim.PostStateMachineEvent("default"); }),
                new EmptyAction().WithDuration(_popupScene.WildAnim.FindStateDuration("default")));
        }

        /// <summary>
        /// Counterpart of HideWheelPrizeSectorAction: shows the sector and puts _wheelHolder back
        /// to "default".
        /// </summary>
        private AbstractIntervalAction ShowWheelPrizeSectorAction()
        {
            return new FuncAction(() => { _wheel.ShowWheelPrizeSector(); 
                _wheelHolder.PostStateMachineEvent("default"); }); ;
        }

        private AbstractIntervalAction FrameAnimEnd()
        {
            return new FuncAction(() => { _wheelHolder.PostStateMachineEvent("default"); });
        }

        private AbstractIntervalAction HideWheelPrizeSectorAction()
        {
            return new FuncAction(() => { _wheel.HideWheelPrizeSector();
                _wheelHolder.PostStateMachineEvent("play"); }); ;
        }

        /// <summary>
        /// The position is computed and applied when the action runs, not when it is built.
        /// </summary>
        private AbstractIntervalAction CalculateWildItemsPositions(SceneObject item, int wildIconIndex)
        {
            return new FuncAction(() =>
            {
                var toPosition = GetWildIconPosition(wildIconIndex);
                item.Model.Position = toPosition;
            });
        }

        /// <summary>
        /// Resets the feature type and removes the popup when the action runs. The following wait
        /// uses the WildAnim "default" duration read at build time, while the popup still exists.
        /// </summary>
        private AbstractIntervalAction GetFinishPopupAction()
        {
            return new SequenceAction(
                new FuncAction(() =>
                {
                    _featureSwitcher.ResetFeatureType();
                    RemovePopup();
                }),
                new EmptyAction().WithDuration(_popupScene.WildAnim.FindStateDuration("default")));
        }

        /// <summary>
        /// Each iteration captures its own local item, so every closure targets a different icon.
        /// The list reflects the last BuildRandomWildAnimation call.
        /// </summary>
        private AbstractIntervalAction GetWildsDisapearAction()
        {
            List<AbstractIntervalAction> disapearActions = new List<AbstractIntervalAction>(_displayedItems.Count);

            for (var i = 0; i < _displayedItems.Count; i++)
            {
                SceneObject item = _displayedItems[i];
                disapearActions.Add(new SequenceAction(
                    new FuncAction(() => { item.PostStateMachineEvent("play_1"); }),
                    new EmptyAction().WithDuration(item.FindStateDuration("play_1"))));
            }

            return new ParallelAction(disapearActions);
        }
    }
}
