/*
 * Runs a pick-one scatter minigame while the slot state machine is in its Scatter state. On
 * entering Scatter, the component collects the scatter icon buttons and lays an invisible,
 * initially untouchable button over each scatter cell. Once entry completes, it shows a start
 * popup, animates the icons and enables the touch areas. A tap sends the chosen index to the
 * requestor, plays win and dim animations, adds the awarded free spins to the current response and
 * restarts the state machine. Exiting Scatter or stopping the component clears both per-entry
 * lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.ReelsEngineEvtero;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    /// <summary>
    /// Mini Game for Game40.
    /// </summary>
    internal class SpinovationsScatterMinigameComponent : SlotComponentBase
    {
        private const int ScatterIconIndex = 1;
        private const string PopupPath = "popups/start_freespins/scene.object";
        private const string DimStateName = "dimmed";
        private const string DefaultStateName = "default";
        private const string Anim1StateName = "anim_1";
        private const string FsWinTextName = "free_spins_value";
        private readonly Game _game;

        private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;
        /// <summary>
        /// Set by StartMiniGameActions and cleared on each Scatter entry, so the popup and icon
        /// animations run at most once per entry even if both code paths reach it.
        /// </summary>
        private bool _isInitialized;
        private SceneObject _iconsHolder;
        /// <summary>
        /// Overlay buttons, one per scatter cell found, in the same reel-then-row order used for
        /// _scattertButtons. Their Ids are their positions in this list.
        /// </summary>
        private readonly List<Button> _touchAreas = new List<Button>(3);
        /// <summary>
        /// Buttons taken from the scatter icons themselves, which play the win and dimmed
        /// animations. The touch handler indexes this list with the same index as the tapped
        /// overlay.
        /// </summary>
        private readonly List<Button> _scattertButtons = new List<Button>(3);

        public SpinovationsScatterMinigameComponent(
            Game game,
            ScatterMinigameRequestorComponent scatterMinigameRequestor)
        {
            _game = game;
            _scatterMinigameRequestor = scatterMinigameRequestor;
        }

        /// <inheritdoc />
        protected override void OnInitialize()
        {
            // Builds the popup resource up front so that ResourceManager.Get can return it when
            // the minigame starts.
            ResourceManager.Build<SceneObject>(PopupPath);

            _iconsHolder = GameEnvironment.RootScene.FindById<SceneObject>("icons_holder");

            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

            // The scatter line animation is built only when the BonusToScatter transition runs,
            // from that response's win lines and view reels.
            StateMachine.BonusToScatter.SetLazyAnimation(
                r => apb.BuildScatterLineAnimation(
                    r.WinLines,
                    r.ViewReels,
                    GameEnvironment.GameConfig.FreeSpinConfig,
                    GameEnvironment.GameConfig.AnticipationConfig,
                    GameEnvironment.FreeSpinSoundModel));
        }

        /// <summary>
        /// Shared cleanup for a finished pick and for leaving the Scatter state. It puts the icon
        /// buttons back to "up" and detaches every overlay from icons_holder.
        /// </summary>
        private void ScatterExited()
        {
            ResetScatterButtons();
            RemoveTouchAreasAndUnsubscribeEvents();
        }

        private void StopBgSound()
        {
            // The start-spin sound is stopped only when the scatter lands during free spins or
            // gift free spins.
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsGiftFreeSpins)
            {
                GameEnvironment.FreeSpinSoundModel.GetStartSpinSound().Stop();
            }
        }

        /// <inheritdoc />
        protected override void OnStart()
        {
            // Entering prepares buttons and overlays, Entered starts the presentation, and Exited
            // cleans up. OnStop removes these same three handlers.
            StateMachine.Scatter.ParamedEntering += ScatterParamedEntering;
            StateMachine.Scatter.ParamedEntered += ParamedEntered;
            StateMachine.Scatter.Exited += ScatterExited;
        }

        /// <inheritdoc />
        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntering -= ScatterParamedEntering;
            StateMachine.Scatter.ParamedEntered -= ParamedEntered;
            StateMachine.Scatter.Exited -= ScatterExited;
            ResetScatterButtons();
            RemoveTouchAreasAndUnsubscribeEvents();
        }

        /// <summary>
        /// async void because it is an event handler. StartMiniGameActions is skipped when it has
        /// already set _isInitialized for this entry.
        /// </summary>
        private async void ParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!_isInitialized)
            {
                await StartMiniGameActions();
            }
        }

        private void RemoveTouchAreasAndUnsubscribeEvents()
        {
            // Unsubscribing before removal keeps a detached overlay from calling OnButtonTouchUp
            // again.
            foreach (var touchArea in _touchAreas)
            {
                touchArea.TouchUp -= OnButtonTouchUp;
                _iconsHolder.RemoveChild(touchArea);
            }

            _touchAreas.Clear();
        }

        private void ResetScatterButtons()
        {
            foreach (var scattertButton in _scattertButtons)
            {
                scattertButton.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
            }

            _scattertButtons.Clear();
        }

        private void ScatterParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            // Scatter buttons
            _scattertButtons.AddRange(FindScatterButtons(current));

            // Touchableareas
            this.CreateTouchableAreas(this.FindScatterIconsPositions(current), this._scattertButtons.First().TouchableArea);
            // Re-arms StartMiniGameActions for this Scatter entry.
            _isInitialized = false;
        }

        /// <summary>
        /// Find positions of scatter icons.
        /// </summary>
        /// <param name="current">Reel response.</param>
        /// <returns>Coordinates of scatter icons.</returns>
        private IEnumerable<Vector2D> FindScatterIconsPositions(SpinResponse current)
        {
            // Walks each reel column top to bottom and yields the stopped entity position of every
            // cell whose symbol equals ScatterIconIndex. The sequence is lazy and is evaluated
            // when CreateTouchableAreas enumerates it.
            for (var reelNumber = 0; reelNumber < current.ViewReels.Count; reelNumber++)
            {
                for (var reelRowNumber = 0; reelRowNumber < current.ViewReels[reelNumber].Count; reelRowNumber++)
                {
                    if (ScatterIconIndex != current.ViewReels[reelNumber][reelRowNumber])
                    {
                        continue;
                    }

                    var entity = this.GameEnvironment.ReelEngine.GetStopedEntity(reelNumber, reelRowNumber);
                    var position = entity.Get<Vector2D>(
                        this.GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
                    yield return position;
                }
            }
        }

        /// <summary>
        /// Create a touchable areas.
        /// </summary>
        /// <param name="positions">Positions of objects for touches.</param>
        /// <param name="touchArea">Rectangle of touchable area. Only its width and height are used, the location is determined by positions parameter.</param>
        private void CreateTouchableAreas(IEnumerable<Vector2D> positions, Rectangle touchArea)
        {
            // The running count becomes the Id, so the first overlay is "0", the second "1" and so
            // on. OnButtonTouchUp parses this Id back into the selected index.
            var count = 0;
            foreach (var position in positions)
            {
                // Drawn at order 999 and left untouchable until StartMiniGameActions has finished
                // the popup, so taps during the intro are ignored.
                var touchableObject = new Button(_game, new Evtero.Content.ContentManager(_game))
                                          {
                                              Id = FastString.Make((count++).ToString()),
                                              TouchableArea = new Rectangle((int)position.X, (int)position.Y, touchArea.Width, touchArea.Height), 
                                              DrawOrder = 999, 
                                              Active = true, 
                                              IsTouchable = false, 
                                              Visible = true
                                          };

                touchableObject.TouchUp += this.OnButtonTouchUp;
                this._touchAreas.Add(touchableObject);
                this._iconsHolder.AddChild(touchableObject);
            }
        }

        private async void OnButtonTouchUp(SceneObject obj, Touch arg2, Touch arg3)
        {
            // Removing the overlays first detaches this handler before the request is awaited, so
            // no second pick can start meanwhile.
            RemoveTouchAreasAndUnsubscribeEvents();

            // Example: tapping the overlay with Id "2" selects index 2 in both _scattertButtons
            // and response.ScatterFeatures.
            var selectedIndex = int.Parse(obj.Id.String);

            // ConfigureAwait(true) resumes on the captured context, so the scene objects and state
            // machine below are touched from that context.
            var response = await _scatterMinigameRequestor.DoRequest(selectedIndex).ConfigureAwait(true);

            if (response != null)
            {
                // The selected icon's win animation finishes before the other icons are revealed
                // and dimmed.
                await this.StartWinAnimation(response, selectedIndex).ConfigureAwait(true);

                await this.StartLoseAnimantion(response, selectedIndex).ConfigureAwait(true);

                var currResponse = StateMachine.MakeRequest.CurrentResponse;
                // Marks the free spins as a newly begun, non-gift run and adds the picked
                // feature's spins to any count already present. Example: 3 existing plus 10 picked
                // gives 13.
                currResponse.FreeSpins.IsBegin = true;
                currResponse.FreeSpins.IsGift = false;
                currResponse.FreeSpins.Count += response.ScatterFeatures[selectedIndex].FreeSpins;

                StateMachine.DoStart(currResponse);
                Parent.DispatchBubblingEvent(new OnFreeSpinEvent(currResponse.FreeSpins.Count));
            }
            else
            {
                // Without a minigame response the state machine continues from where it was
                // paused.
                StateMachine.Resume();
            }

            ResetSkatterIconStates();
            ScatterExited();
        }

        private Task StartWinAnimation(SpinMiniGameWinResponse response, int selectedIndex)
        {
            if (_scattertButtons.Any())
            {
                // Writes the picked feature's free-spin value into every free_spins_value text
                // under the selected button, then awaits its "win" state.
                SetFreeSpinText(_scattertButtons[selectedIndex], response.ScatterFeatures[selectedIndex].FreeSpins.ToString());

                return this._scattertButtons[selectedIndex].PostStateMachineEventAsync("win");
            }

            return TaskUtils.CompletedTask;
        }

        private Task StartLoseAnimantion(SpinMiniGameWinResponse response, int selectedIndex)
        {
            // The wait is 300 ms plus the dimmed state's enter duration when it has one. Example:
            // an enter action lasting 500 ms gives an 800 ms wait.
            var afterMs = 300;

            if (_scattertButtons.Any())
            {
                var @default = _scattertButtons.First().StateMachine.FindStateById<State>(DimStateName);

                // Every feature other than the picked one shows its own free-spin value on its
                // button, then that button moves to the dimmed state.
                for (var i = 0; i < response.ScatterFeatures.Length; i++)
                {
                    if (i != selectedIndex)
                    {
                        SetFreeSpinText(_scattertButtons[i], response.ScatterFeatures[i].FreeSpins.ToString());
                        _scattertButtons[i].StateMachine.PostEvent(new ParamEvent<FastString>(DimStateName));
                    }
                }

                if (@default.EnterAction != null && @default.EnterAction.Duration > 0)
                {
                    afterMs += (int)@default.EnterAction.Duration;
                }
            }

            return GameTimer.Wait(afterMs);
        }

        private IEnumerable<Button> FindScatterButtons(SpinResponseEx current)
        {
            for (var reelNumber = 0; reelNumber < current.ViewReels.Count; reelNumber++)
            {
                for (var reelRowNumber = 0; reelRowNumber < current.ViewReels[reelNumber].Count; reelRowNumber++)
                {
                    if (ScatterIconIndex != current.ViewReels[reelNumber][reelRowNumber])
                    {
                        continue;
                    }

                    // The scatter icon is looked up per reel. Its first component must be a
                    // SceneObject containing a Button, otherwise the cell is skipped.
                    var icon = GameEnvironment.ReelEngine.IconModel.Icon(reelNumber, ScatterIconIndex, true);
                    var iconRendering = icon.Components.All[0] as SceneObject;

                    if (iconRendering == null)
                    {
                        continue;
                    }

                    var btn = iconRendering.Components.All.OfType<Button>().FirstOrDefault();

                    if (btn == null)
                    {
                        continue;
                    }

                    // Taps are handled by the overlays, not by the icon buttons, which only
                    // animate.
                    btn.IsTouchable = false;
                    yield return btn;
                }
            }
        }

        private static void SetFreeSpinText(ComplexGameComponent obj, string text)
        {
            var texts = obj.FindAllById<TextSceneObject>(FsWinTextName);
            foreach (var textField in texts)
            {
                textField.Text = text;
            }
        }

        private void ResetSkatterIconStates()
        {
            // Visits reels 0, 2 and 4 and returns each scatter icon's rendering to the default
            // state after a pick.
            for (var i = 0; i < 5; i += 2)
            {
                var icon = GameEnvironment.ReelEngine.IconModel.Icon(i, ScatterIconIndex, true);
                var child = icon.Components.All[0] as SceneObject;
                child?.PostStateMachineEvent(DefaultStateName);
            }
        }

        /// <summary>
        /// Start mini game.
        /// </summary>
        /// <returns>Task with control state machine to flow.</returns>
        public async Task StartMiniGameActions()
        {
            // Runs only once per Scatter entry and not after the component has been stopped.
            if (!_isInitialized && !this.StopToken.IsCancellationRequested)
            {
                _isInitialized = true;

                StopBgSound();

                var startCelebration = ResourceManager.Get<SceneObject>(PopupPath);

                SceneObject celebration = null;
                
                try
                {
                    // The popup's first component holds the state machine that plays show and
                    // hide, while its root is what gets added to and removed from the scene.
                    celebration = (SceneObject) ResourceManager.Get<SceneObject>(PopupPath).Components.All[0];
                    GameEnvironment.RootScene.AddChild(startCelebration);

                    await celebration.PostStateMachineEventAsync("show");
                    // The popup stays visible for 2000 ms between show and hide.
                    await GameTimer.Wait(2000);
                    await celebration.PostStateMachineEventAsync("hide");

                    GameEnvironment.RootScene.RemoveChild(startCelebration);
                }
                finally
                {                
                    // Disposed even when an await above throws, so a failed popup does not stay
                    // alive.
                    startCelebration?.Dispose();
                }

                foreach (var btn in _scattertButtons)
                {
                    var obj = btn.Parent as SceneObject;

                    if (obj != null && obj.StateMachine != null)
                    {
                        // anim_1 is posted to the icon's parent scene object, not to the button,
                        // and only when that parent has a state machine.
                        obj.PostStateMachineEvent(Anim1StateName);
                    }
                }

                foreach (var touchArea in _touchAreas)
                {
                    // Picking becomes possible only at this point, after the popup and the icon
                    // animations have started.
                    touchArea.IsTouchable = true;
                }
            }
        }
    }
}
