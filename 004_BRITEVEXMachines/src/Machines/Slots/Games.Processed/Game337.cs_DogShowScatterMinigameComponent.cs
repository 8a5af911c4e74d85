/*
 * Runs a pick-one scatter popup for this game. ScatterEntering builds the popup scene once and
 * caches its shadow, sound nodes, item buttons, fly icons and placeholders, then hides the items
 * and decides whether icons fly in from the reels. ScatterEntered shows the popup and runs the
 * fade-in, fly and item animations before the items accept touches. A tap sends the picked index
 * to the requestor: with a response it plays the win and dim animations, rewrites the current spin
 * response to bonus or free spins by feature id and restarts the state machine, otherwise it
 * resumes it. ScatterExited then tears the popup down, so the next entry rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowScatterMinigameComponent : ExternalScatterMinigameComponent
    {
        /// <summary>
        /// Format pattern passed to GetAllChildByPattern to collect the popup's pickable item
        /// buttons.
        /// </summary>
        private const string ScatterItemPattern = "item_{0}";
        /// <summary>
        /// Receives ScatterType 1 or 2 when a free-spins item is picked.
        /// </summary>
        private readonly DogShowActionPlanBuilderComponent _dogShowActionPlanBuilderComponent;
        private readonly CustomPopupRootComponent _customPopupRootComponent;

        private SceneObject _shadow;
        private DogShowScatterMinigamePopup _popupScene;
        private EmptyShowingBehaviour _emptyShowingBehaviour;
        /// <summary>
        /// Handle returned when the popup is shown; ScatterExited disposes it and clears the field.
        /// </summary>
        private IDisposable _disposable;

        /// <summary>
        /// Paired by index with _placeHolders: _flyIcons[i] moves to _placeHolders[i].
        /// </summary>
        private SceneObject[] _flyIcons;
        private SceneObject[] _placeHolders;
        private SceneObject _soundVoice;
        /// <summary>
        /// Set by CheckIfNeedFly on every ScatterEntering and read by ScatterEntered to choose the
        /// animation path.
        /// </summary>
        private bool _needFlyIcons;

        /// <summary>
        /// Sets the free-spins background only when the slot state marks the spins as gift free
        /// spins.
        /// </summary>
        private readonly FreeSpinsBackgroundComponent _freeSpinsBackgroundComponent;

        public DogShowScatterMinigameComponent(
            ScatterMinigameRequestorComponent scatterMinigameRequestor,
            MachinesUIFactory uiFactory,
            IOverlayFactory overlayFactory,
            GameSession gameSession,
            ScatterBottomPanelComponent defaultBottomPanelComponent,
            DogShowActionPlanBuilderComponent dogShowActionPlanBuilderComponent,
            FreeSpinsBackgroundComponent freeSpinsBackgroundComponent,
            CustomPopupRootComponent customPopupRootComponent)
            : base(scatterMinigameRequestor, uiFactory, overlayFactory, gameSession, defaultBottomPanelComponent)
        {
            _dogShowActionPlanBuilderComponent = dogShowActionPlanBuilderComponent;
            _customPopupRootComponent = customPopupRootComponent;

            _freeSpinsBackgroundComponent = freeSpinsBackgroundComponent;
        }

        /// <summary>
        /// The first configured scatter icon is the one counted and positioned on the reels by the
        /// fly logic.
        /// </summary>
        protected override void Init()
        {
            _scatterPopupIconHolder = GameEnvironment.RootScene.FindById<SceneObject>("lines_holder");

            _scatterIconIndex = Params.ScatterIcons.First();
            SetViewContext(GameViewContext);
        }

        /// <summary>
        /// Depends on ScatterEntering having run first to build the popup and set _needFlyIcons.
        /// Items become touchable only after every animation has finished.
        /// </summary>
        protected override async void ScatterEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            ShowPopupScatterItems();

            _disposable = _emptyShowingBehaviour.Show(_customPopupRootComponent.PopupsScene, _popupScene);

            if (_needFlyIcons)
                ShowFlyItemAnimation();

            // The fade-in runs alongside either the fly move, which lasts as long as the fade-in,
            // or the item play animation.
            await Task.WhenAll(_shadow.PostStateMachineEventAsync("fadeIn"),
                _needFlyIcons ? MoveItemAnimation() : ShowItemAnimation());

            if (_needFlyIcons)
            {
                // After the fly move, the items play while the fly icons switch off. The
                // synchronous hide is wrapped in TaskUtils.Run so it can join the wait.
                await Task.WhenAll(ShowItemAnimation(), TaskUtils.Run(HideFlyItemAnimation));
            }

            if (_soundVoice != null)
            {
                // Posting off then on restarts the voice sound. The background sound in
                // ScatterEntering is restarted the same way.
                _soundVoice.PostStateMachineEvent("off");
                _soundVoice.PostStateMachineEvent("on");
            }

            SetUpStateToItems();
            MakePopupScatterItemsTouchable();
        }

        private void ShowFlyItemAnimation()
        {
            for (var i = 0; i < _flyIcons.Length; i++)
            {
                _flyIcons[i].PostStateMachineEvent(_stateOn);
            }
        }

        private void HideFlyItemAnimation()
        {
            for (var i = 0; i < _flyIcons.Length; i++)
            {
                _flyIcons[i].PostStateMachineEvent(_stateOff);
            }
        }

        /// <summary>
        /// Each move takes the shadow's fadeIn duration cast to int. _placeHolders needs at least
        /// as many entries as _flyIcons.
        /// </summary>
        private Task MoveItemAnimation()
        {
            var tasks = new List<Task>();

            for (var i = 0; i < _flyIcons.Length; i++)
            {
                tasks.Add(_flyIcons[i].MoveAsync(_placeHolders[i],
                    (int) _shadow.FindStateDuration("fadeIn")));
            }

            return Task.WhenAll(tasks);
        }

        private Task ShowItemAnimation()
        {
            var tasks = _scatterIconsWithButtons.Select(button => button.PostStateMachineEventAsync(_statePlay)).ToList();
            return Task.WhenAll(tasks);
        }

        private void SetUpStateToItems()
        {
            foreach (var button in _scatterIconsWithButtons)
            {
                button.PostStateMachineEvent(_stateUp);
            }
        }

        /// <summary>
        /// Counts the scatter icon across ViewReels, so the flag ends true when at least three are
        /// visible. For example, scatters on reels 0, 2 and 4 reach a count of 3 and set it. The
        /// break leaves only the inner loop, but later counts above 3 skip past and never reset the
        /// flag.
        /// </summary>
        private void CheckIfNeedFly(SpinResponseEx current)
        {
            var scatterCounter = 0;
            _needFlyIcons = false;
            var view = current.ViewReels;
            for (var i = 0; i < view.Count; i++)
            {
                var row = current.ViewReels[i];
                for (var j = 0; j < row.Count; j++)
                {
                    if (row[j] != _scatterIconIndex) continue;
                    scatterCounter++;

                    if (scatterCounter != 3) continue;
                    _needFlyIcons = true;
                    break;
                }
            }
        }

        /// <summary>
        /// A null _popupScene means this is the first entry or follows RemovePopup. The scene and
        /// its cached nodes are then rebuilt and TouchUp handlers are subscribed once per build.
        /// </summary>
        protected override void ScatterEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            if (_popupScene == null)
            {
                _emptyShowingBehaviour = new EmptyShowingBehaviour();
                _popupScene = _uiFactory.CreateAndInitialize<DogShowScatterMinigamePopup>(ResourceManager);
                _scatterPanel = _popupScene.Scene;

                _shadow = _scatterPanel.BFSearch<SceneObject>("shadow");

                _soundBg = _scatterPanel.FindById<SceneObject>("bg_sound");
                _soundVoice = _scatterPanel.FindById<SceneObject>("sound_voice");

                _scatterIconsWithButtons =
                    GetAllChildByPattern<Button>(_scatterPanel, ScatterItemPattern).ToList();
                _flyIcons = GetAllChildByPattern<SceneObject>(_scatterPanel, "bonus_icon{0}").ToArray();
                _placeHolders = GetAllChildByPattern<SceneObject>(_scatterPanel, "fly_{0}").ToArray();

                foreach (var button in _scatterIconsWithButtons)
                {
                    button.TouchUp += OnButtonTouchUp;
                }
            }

            // Items start hidden and untouchable until ScatterEntered animates them in.
            MakePopupScatterItemsUntouchable();
            HidePopupScatterItems();

            if (_soundBg != null)
            {
                _soundBg.PostStateMachineEvent(_stateOff);
                _soundBg.PostStateMachineEvent(_stateOn);
            }

            CheckIfNeedFly(current);

            // Fly icons are positioned only when they will fly.
            if (_needFlyIcons)
            {
                SetScatterPosition(current);
            }
        }

        /// <summary>
        /// Each visible scatter takes the next fly icon, scanning reel by reel. It is placed at
        /// slot_start's world position plus (reel index × symbol width + offset X, row index ×
        /// symbol height). For example, with 100×80 symbols and offset X 20, a scatter on reel 2
        /// row 1 lands at start + (220, 80). This needs at least as many fly icons as visible
        /// scatters.
        /// </summary>
        private void SetScatterPosition(SpinResponseEx current)
        {
            var startPosition = GameEnvironment.RootScene.FindById<SceneObject>("slot_start").Model.WorldPosition;
            var itemCounter = 0;
            var view = current.ViewReels;
            for (var i = 0; i < view.Count; i++)
            {
                for (var j = 0; j < view[i].Count; j++)
                {
                    if (view[i][j] != _scatterIconIndex) continue;
                    var itemPosition = new Vector2D()
                    {
                        X = i * GameEnvironment.ReelConfig.SymbolSize.X + GameEnvironment.ReelConfig.Offset.X,
                        Y = j * GameEnvironment.ReelConfig.SymbolSize.Y
                    };
                    _flyIcons[itemCounter++].Model.Position = startPosition + itemPosition;
                }
            }
        }

        /// <summary>
        /// The button's position in _scatterIconsWithButtons is the index sent to the requestor and
        /// used to read ScatterFeatures. Items become untouchable before the request so only one
        /// pick is sent.
        /// </summary>
        protected override async void OnButtonTouchUp(SceneObject obj, Touch arg1, Touch ag2)
        {
            var index = _scatterIconsWithButtons.IndexOf((Button) obj);
            MakePopupScatterItemsUntouchable();
            var response = await _scatterMinigameRequestor.DoRequest(index);
            if (response != null)
            {
                await StartWinAnimation(response, obj, response.ScatterFeatures[index].Id);
                await StartDimAnimantion(response, index);
                await GameTimer.Wait(1000);

                await _shadow.PostStateMachineEventAsync("fadeOut");

                if (_soundBg != null)
                {
                    _soundBg.PostStateMachineEvent("off");
                }

                // The current spin response is edited in place: scatter is cleared and bonus or
                // free spins are set before DoStart consumes it.
                var spinResponseEx = StateMachine.MakeRequest.CurrentResponse;
                spinResponseEx.IsScatter = false;

                // FreeSpins1 and FreeSpins2 differ only in the ScatterType handed to the action
                // plan builder. Any other id throws before DoStart, so ScatterExited is not
                // reached on that path.
                switch (response.ScatterFeatures[index].Id)
                {
                    case (int) ScatterIconType.Bonus:
                    {
                        spinResponseEx.IsBonus = true;
                        break;
                    }
                    case (int) ScatterIconType.FreeSpins1:
                    {
                        _dogShowActionPlanBuilderComponent.ScatterType = 1;
                        spinResponseEx.TotalFreeSpins = response.ScatterFeatures[index].FreeSpins;
                        spinResponseEx.FreeSpins.Count = response.ScatterFeatures[index].FreeSpins;
                        spinResponseEx.FreeSpins.IsBegin = true;

                        if (GameEnvironment.SlotState.IsGiftFreeSpins)
                        {
                            _freeSpinsBackgroundComponent.SetFreeSpinBg();
                        }

                        break;
                    }
                    case (int) ScatterIconType.FreeSpins2:
                    {
                        _dogShowActionPlanBuilderComponent.ScatterType = 2;
                        spinResponseEx.TotalFreeSpins = response.ScatterFeatures[index].FreeSpins;
                        spinResponseEx.FreeSpins.Count = response.ScatterFeatures[index].FreeSpins;
                        spinResponseEx.FreeSpins.IsBegin = true;

                        if (GameEnvironment.SlotState.IsGiftFreeSpins)
                        {
                            _freeSpinsBackgroundComponent.SetFreeSpinBg();
                        }

                        break;
                    }
                    default:
                    {
                        throw new Exception(
                            $"Scatter type id {response.ScatterFeatures[index].Id} from server responce isn't valid.");
                    }
                }

                StateMachine.DoStart(spinResponseEx);
            }
            else
            {
                // With no response, the state machine resumes instead of starting a feature.
                StateMachine.Resume();
            }

            // Cleanup runs after both the feature start and the resume.
            ScatterExited();
        }

        /// <summary>
        /// Because RemovePopup nulls _popupScene, the next ScatterEntering rebuilds the popup and
        /// subscribes fresh handlers.
        /// </summary>
        protected override void ScatterExited()
        {
            foreach (var button in _scatterIconsWithButtons)
            {
                button.TouchUp -= OnButtonTouchUp;
            }

            ResetScatterStates();
            _disposable.DisposeIfNotNull();
            _disposable = null;
            RemovePopup();
        }

        /// <summary>
        /// Detaches the popup from the popups scene without disposing it, then disposes it here and
        /// clears the field.
        /// </summary>
        private void RemovePopup()
        {
            if (_popupScene != null)
            {
                Scenes.PopupsScene.RemoveChild(_popupScene, ComponentRemoveMode.RemoveWithoutDispose);
            }

            _popupScene.DisposeIfNotNull();
            _popupScene = null;
        }

        /// <summary>
        /// The caller passes the feature id, not the item index, so picking a feature with id 2
        /// plays "win2" on the tapped button.
        /// </summary>
        protected override async Task StartWinAnimation(SpinMiniGameWinResponse response, SceneObject button,
            int selectedIndex)
        {
            if (_soundWin != null)
            {
                _soundWin.PostStateMachineEvent("play");
            }

            await button.PostStateMachineEventAsync($"win{selectedIndex}");
        }

        /// <summary>
        /// Every item other than the picked one plays "dimmed_{id}" for the feature at its own
        /// index, revealing what it held. The loop runs over ScatterFeatures, so buttons are
        /// matched to features by position.
        /// </summary>
        protected override async Task StartDimAnimantion(SpinMiniGameWinResponse response, int selectedIndex)
        {
            var tasks = new List<Task>();

            for (var i = 0; i < response.ScatterFeatures.Length; i++)
            {
                if (i != selectedIndex)
                {
                    tasks.Add(_scatterIconsWithButtons[i].PostStateMachineEventAsync(
                        $"dimmed_{response.ScatterFeatures[i].Id}"));
                }
            }

            await Task.WhenAll(tasks);
        }
    }
}
