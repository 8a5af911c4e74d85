/*
 * Drives the map popup of the slot. A click on the map button opens it. Named events from feature
 * animations load or unload the map scenes. Other events arm one-shot waits on the back-to-game
 * button, the map button or a touch outside allowed areas, or lock and unlock the map button by
 * bet range. One ActionActivator plays both the open animation and the button-enable animation
 * after free spins. Map scenes are held by a MapsResource created in OnInitialize, so OnInitialize
 * must run before OnStart and before any event arrives.
 */
using ContentSystem;
using ContentSystem.Scenes;
using Core.Controllers.Infra.Events;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Tools;
using SYDENOR.Common;
using BRITEVEX.Games.API;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Configs;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.TouchHandlers;
using BRITEVEX.Machines.Slots.Games.Common.Widgets;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using System;
using System.Linq;
using System.Threading.Tasks;
using XLog;
using AbstractAction = Evtero.Actions.AbstractAction;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    public class MapsComponent : DataDrivenAnimationComponentBase
    {
        /// <summary>
        /// Bet range indexes at which the map button is shown and enabled; when null or empty the
        /// bet range events are not handled here and fall through to the base class.
        /// </summary>
        public int[] BetRangeIdsForUnlockInfoButton;
        /// <summary>
        /// Passed to MapsResource; when true, a tips scene is added to the map foreground each time
        /// a map is loaded.
        /// </summary>
        public bool IsMapWithTips = true;
        /// <summary>
        /// Ids of scene widgets that a touch may hit without counting as a touch outside; when null
        /// or empty the touch handler covers the whole screen.
        /// </summary>
        public string[] IdsOfExcludedTouchObjects;

        private readonly Evtero.Game _game;
        private readonly ActionActivator _actionActivator;
        private readonly IProgressiveLock _progressiveLockerComponent;
        private readonly IMapResourceDataProvider _mapResourceDataProvider;

        /// <summary>
        /// Kept in fields so the same delegate instance can later be removed from the Clicked
        /// event; a new lambda with the same body would not match.
        /// </summary>
        private Action _infoButtonClickAction;
        private Action _backToGameButtonClickAction;

        private ButtonNode _infoButton;
        private ControlNode _mapButtonBackground;
        private MapsResource _resource;

        /// <summary>
        /// Created on first need and then reused for every later wait.
        /// </summary>
        private ITouchOutsideAllowedAreasHandler _touchOutsideAllowedAreasHandler;

        private ButtonNode _rulesButton;
        private ButtonNode _rulesBackButton;

        private ControlNode _infoBoard;

        public MapsComponent(Evtero.Game game, MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent, IProgressiveLock progressiveLockerComponent, IMapResourceDataProvider mapResourceDataProvider)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent)
        {
            _game = game;
            _progressiveLockerComponent = progressiveLockerComponent;
            _mapResourceDataProvider = mapResourceDataProvider;
            // Ticked by the game's frame pulse; its Action is replaced before each start, so the
            // open animation and the enable-button animation share one player.
            _actionActivator = new ActionActivator(game.FramePulse);
        }

        /// <summary>
        /// Null until OnInitialize has created the resource.
        /// </summary>
        public IMapLoader MapLoader => _resource; 

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The map button is looked up once, and every later handler uses it without a null
            // check.
            _infoButton = GameEnvironment.RootScene.BfSearch<ButtonNode>("btn_map");

            _resource = new MapsResource(_mapResourceDataProvider.AllMapIndexes, _mapResourceDataProvider.CoinsCollectionProgressiveIndex, GameEnvironment.RootScene, SceneFactory, IsMapWithTips);
            _mapButtonBackground = GameEnvironment.RootScene.BfSearch<ControlNode>("splash_after_fly");
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscribed on start and removed on stop, so a stopped component reacts to neither
            // clicks nor the end of free spins.
            _infoButton.Clicked += ShowInfo;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreespins;
        }

        protected override void OnStop()
        {
            _infoButton.Clicked -= ShowInfo;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreespins;

            base.OnStop();
        }

        /// <summary>
        /// Checks the event against each known id in turn. A matched event is handled here and
        /// returns false without reaching the base class; anything else goes to base.HandleEvent.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, MapsConstants.WaitBackButtonEvent))
            {
                var data = SimpleEventWithId.GetData<WaitEventDataWithAmount>(e);
                // The share checkbox is searched inside the lambda, so it is looked up when the
                // button is clicked, not when this event arrives.
                _backToGameButtonClickAction = () => OnBackButtonClick(data, GameEnvironment.RootScene.BfSearch<CheckBoxNode>(MapsConstants.ShareId));
                GameEnvironment.RootScene.BfSearch<ButtonNode>(MapsConstants.BackToGameButtonId).Clicked += _backToGameButtonClickAction;

                return false;
            }

            if (SimpleEventWithId.IsSimpleEvent(e, MapsConstants.WaitInfoButtonEvent))
            {
                // The event carries the running wait action; setting its Skip flag later lets the
                // waiting sequence go on.
                var waitCloseMapAction = (global::ReelsEngine.BaseGame.WaitAction)SimpleEventWithId.GetData<AbstractIntervalEventData>(e).Value;
                _infoButtonClickAction = () => OnInfoButtonClick(waitCloseMapAction);
                _infoButton.Clicked += _infoButtonClickAction;

                return false;
            }

            if (SimpleEventWithId.IsSimpleEvent(e, MapsConstants.WaitTouchAnywhereEvent))
            {
                InitTouchOutsideAllowedAreasHandler();
                var waitCloseMapAction = (global::ReelsEngine.BaseGame.WaitAction)SimpleEventWithId.GetData<AbstractIntervalEventData>(e).Value;
                // Declared before it is assigned so the lambda can unsubscribe itself, which makes
                // the handler fire only once.
                Action onTouched = null;
                onTouched = () =>
                {
                    _touchOutsideAllowedAreasHandler.Touched -= onTouched;
                    _touchOutsideAllowedAreasHandler.Unsubscribe();
                    waitCloseMapAction.Skip = true;
                };
                _touchOutsideAllowedAreasHandler.Touched += onTouched;
                _touchOutsideAllowedAreasHandler.Subscribe();                
                return false;
            }

            if (SimpleEventWithId.IsSimpleEvent(e, MapsConstants.LoadEvent))
            {
                // Loads the current map (old = false); MapsResource ignores the call if a map is
                // already loaded.
                _resource.LoadMap(false, CurrentResponse);
                return false;
            }

            if (SimpleEventWithId.IsSimpleEvent(e, MapsConstants.UnloadEvent))
            {
                _resource.UnloadMap();
                return false;
            }

            // Both bet range events set the lock state from membership. For example, with
            // BetRangeIdsForUnlockInfoButton = {2, 3}, index 3 unlocks the button and index 1
            // hides and disables it.
            if (BetRangeIdsForUnlockInfoButton != null && BetRangeIdsForUnlockInfoButton.Length > 0)
            {
                IntEventData simpleEventData;
                if (SimpleEventWithId.TryGetSimpleEventData<IntEventData>(e, "InitBetRangeSelectedIndexEvent", out simpleEventData))
                {
                    SetInfoButtonLockState(BetRangeIdsForUnlockInfoButton.Contains(simpleEventData.Value));
                    return false;
                }

                IntEventData unlockInfoButton;
                if (SimpleEventWithId.TryGetSimpleEventData<IntEventData>(e, "BetRangeSelectedIndexChangedEvent", out unlockInfoButton))
                {
                    SetInfoButtonLockState(BetRangeIdsForUnlockInfoButton.Contains(unlockInfoButton.Value));
                    return false;
                }
            }

            return base.HandleEvent(e);
        }

        private void OnStopFreespins(SpinResponseEx response)
        {
            // Replaces whatever action the activator held and starts the new one at once.
            _actionActivator.Action = EnableInfoButton();
            _actionActivator.Start();
        }

        private void ShowInfo()
        {
            // Unsubscribing first stops a second click from opening the map again while it shows;
            // ActionComplete restores the handler when the animation ends.
            _infoButton.Clicked -= ShowInfo;
            _infoButton.Disabled = true;

            _infoButton.ToState("dis");

            // The bottom panel comes back through the action that BuildAnimation appends after the
            // show animation.
            MachinesEventAggregator.DisableBottomPanel.Raise();
            MachinesEventAggregator.DisableCheatArea.Raise();

            _resource.LoadMap(false, CurrentResponse);

            InitTouchOutsideAllowedAreasHandler();

            InitRulesBoard();
            _actionActivator.Action = BuildAnimation();
            // The Ended handler is removed in ActionComplete, so it fires for this run only.
            _actionActivator.Ended += ActionComplete;
            _actionActivator.Start();
        }

        private void InitTouchOutsideAllowedAreasHandler()
        {
            if (_touchOutsideAllowedAreasHandler == null)
            {
                _touchOutsideAllowedAreasHandler = SetTouchOutsideAllowedAreasHandler();
            }
        }

        private AbstractIntervalAction EnableInfoButton()
        {
            // Returns an empty action when the progressive is still locked or the feature data
            // lacks the maps feature, so starting the activator then shows nothing.
            if (!_progressiveLockerComponent.IsProgressiveUnlocked || !FeaturesEventDto.IsFeatureAvailable(MapsConstants.MapsFeatureId))
            {
                return new EmptyIntervalAction();
            }

            return FeaturesEventDto.GetAnimationById(MapsConstants.MapsFeatureId, MapsConstants.EnableButtonId);
        }

        private AbstractIntervalAction BuildAnimation()
        {
            if (!FeaturesEventDto.IsFeatureAvailable(MapsConstants.MapsFeatureId))
            {
                return new EmptyIntervalAction();
            }

            // Autospins use the auto-close animation; otherwise the "Show Set" animation is used.
            var animationId = GameEnvironment.SlotState.IsAutospins ? MapsConstants.ShowWithAutoCloseId : "Show Set";

            // The bottom panel is re-enabled only after the show animation has finished.
            return new SeriesAction(
                FeaturesEventDto.GetAnimationById(MapsConstants.MapsFeatureId, animationId),
                GetEnableBottomPanelAction());
        }

        private void ActionComplete()
        {
            _actionActivator.Ended -= ActionComplete;
            _infoButton.Clicked += ShowInfo;
        }

        private async void OnBackButtonClick(WaitEventDataWithAmount data, CheckBoxNode share)
        {
            // Removes the same delegate that HandleEvent stored, so this button no longer releases
            // the wait.
            GameEnvironment.RootScene.BfSearch<ButtonNode>(MapsConstants.BackToGameButtonId).Clicked -= _backToGameButtonClickAction;
            ((global::ReelsEngine.BaseGame.WaitAction) data.Value).Skip = true;

            if (share != null && share.Checked)
            {
                // The win amount comes from the wait event data, and the share token from the
                // current response.
                var model = new MiniBonusGameSharing(data.WinAmount, CurrentResponse.ShareTokens.GetShareTokenForEvent(MiniBonusGameSharing.Event));
                
                var shareSource = new TaskCompletionSource<ShareResult>();
                var shareRequest = new SlotShareEvent(
                    shareSource, 
                    model, 
                    BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.GameFeature);
                
                // The dispatched event carries the completion source, and the method then awaits
                // whatever result the share handler sets on it.
                GameEnvironment.SlotEventDispatcher.Dispatch(shareRequest);

                var res = await shareSource.Task;
            }
        }

        private void OnInfoButtonClick(global::ReelsEngine.BaseGame.WaitAction waitCloseMapAction)
        {
            // One-shot: the delegate removes itself, then releases the wait that keeps the map
            // open.
            _infoButton.Clicked -= _infoButtonClickAction;
            waitCloseMapAction.Skip = true;
        }

        private void SetInfoButtonLockState(bool isProgressUnlocked)
        {
            // Unlocked posts "default" to the background and "up" to the button; locked posts
            // "hide" to both and disables the button.
            var backgroundState = isProgressUnlocked ? "default" : "hide";
            var infoButtonState = isProgressUnlocked ? "up" : "hide";
            _mapButtonBackground.PostStateMachineEvent(backgroundState);
            _infoButton.Disabled = !isProgressUnlocked;
            _infoButton.PostStateMachineEvent(infoButtonState);
        }

        private ITouchOutsideAllowedAreasHandler SetTouchOutsideAllowedAreasHandler()
        {
            // Each id is found by breadth-first search in the root scene and stored at the same
            // position in the exclusion array.
            if (IdsOfExcludedTouchObjects != null && IdsOfExcludedTouchObjects.Length > 0)
            {
                var excludedTouchObjects = new AbstractNode[IdsOfExcludedTouchObjects.Length];
                for (int i = 0; i < IdsOfExcludedTouchObjects.Length; ++i)
                {
                    var excludedTouchObject = GameEnvironment.RootScene.BfSearch<WidgetNode>(IdsOfExcludedTouchObjects[i]);
                    excludedTouchObjects[i] = excludedTouchObject;
                }

                return TouchOutsideAllowedAreasHandler.CreatePartScreenTouchHandler(Scenes.PopupsScene,
                    ExclusivityState.FeaturePopup, excludedTouchObjects);
            }

            // Without exclusions, a touch anywhere on the screen counts.
            return TouchOutsideAllowedAreasHandler.CreateAllScreenTouchHandler(_game, Scenes.PopupsScene,
                ExclusivityState.FeaturePopup);
        }

        /// <summary>
        /// The three nodes are searched again on each ShowInfo. Only the rules button is checked
        /// for null, so the back button and the info board are expected whenever it exists.
        /// </summary>
        private void InitRulesBoard()
        {
            _rulesButton = GameEnvironment.RootScene.BfSearch<ButtonNode>("rules_info");
            _rulesBackButton = GameEnvironment.RootScene.BfSearch<ButtonNode>("btn_back");
            _infoBoard = GameEnvironment.RootScene.BfSearch<ControlNode>("info");

            if (_rulesButton != null)
            {
                _rulesButton.Clicked += OnRulesButtonClick;
            }
        }

        /// <summary>
        /// The rules and back buttons toggle: each click removes its own handler and subscribes the
        /// other, so only one is live at a time. "anim" opens the info board and "dis" closes it.
        /// </summary>
        private void OnRulesButtonClick()
        {
            _rulesButton.Clicked -= OnRulesButtonClick;
            _rulesBackButton.Clicked += OnRulesBackButtonClick;
            _infoBoard.PostStateMachineEvent("anim");
        }

        private void OnRulesBackButtonClick()
        {
            _rulesBackButton.Clicked -= OnRulesBackButtonClick;
            _rulesButton.Clicked += OnRulesButtonClick;
            _infoBoard.PostStateMachineEvent("dis");
        }
    }
}
