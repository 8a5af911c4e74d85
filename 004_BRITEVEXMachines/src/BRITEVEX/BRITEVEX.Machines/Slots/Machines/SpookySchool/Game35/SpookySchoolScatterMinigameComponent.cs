/*
 * Runs a pick-one scatter minigame while the reel state machine is in its Scatter state. On
 * entering, it collects the scatter icons' buttons and places an invisible touch area over each
 * landed scatter; once entered, StartMiniGameActions plays music, shows the panel, animates the
 * icons and enables the areas. A tap sends the picked index to the requestor; with a response it
 * reveals the prizes, adds the won free spins to the current response and restarts the state
 * machine, and with null it resumes. The button list and touch areas are both built by scanning
 * ViewReels in the same reel-then-row order, so a touch area's id is the index into the buttons
 * and into PossibleWins.
 */
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using ReelsEngine.Components;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.States;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolScatterMinigameComponent : SlotComponentBase
    {
        /// <summary>
        /// Value in ViewReels that marks a scatter cell; both scans and the icon lookups compare
        /// against it.
        /// </summary>
        private const int ScatterIconIndex = 1;

        private readonly Game _game;
        private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;
        /// <summary>
        /// Overlay buttons created per entry; their Ids "0", "1", … are the pick index, and they
        /// are removed on every cleanup.
        /// </summary>
        private readonly List<Button> _touchAreas = new List<Button>(3);
        /// <summary>
        /// Scatter icon buttons in scan order; cleared by ResetScatterButtons so AddRange on the
        /// next entry does not accumulate.
        /// </summary>
        private readonly List<Button> _scattertButtons = new List<Button>(3);

        private BaseSoundSceneObject _scatterBackgroundSound;
        private BaseSoundSceneObject _scatterClickSound;
        private SceneObject _fsPanel;
        /// <summary>
        /// False from ParamedEntering until StartMiniGameActions runs, so the start actions happen
        /// once per Scatter entry.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Scene object that the overlay touch areas are added to and removed from.
        /// </summary>
        public SceneObject _iconsHolder;

        public SpookySchoolScatterMinigameComponent(Game game, ScatterMinigameRequestorComponent scatterMinigameRequestor)
        {
            _game = game;
            _scatterMinigameRequestor = scatterMinigameRequestor;
        }

        protected override void OnInitialize()
        {
            // If the icon model is another type, both scatter sounds stay null;
            // StartMiniGameActions checks the background sound before playing it.
            var model = GameEnvironment.IconModel as SpookySchoolIconModel;
            if (model != null)
            {
                _scatterBackgroundSound = model.GetScatterBackgroundSound();
                _scatterClickSound = model.GetScatterClickSound();
            }

            // Either lookup may yield null; show and hide check _fsPanel before posting events.
            _fsPanel = GameEnvironment.RootScene.FindById<SceneObject>(FastString.Make("fs_panel_cont"));
            _iconsHolder = GameEnvironment.RootScene.FindById<SceneObject>(FastString.Make("icons_holder"));

            base.OnInitialize();
        }

        /// <summary>
        /// Runs on the Scatter Exited event and again at the end of a tap, so it must tolerate a
        /// second call on lists that are already empty.
        /// </summary>
        private void ScatterExited()
        {
            _scatterBackgroundSound.Stop();
            ResetScatterButtons();
            RemoveTouchAreasAndUnsubscribeEvents();
        }

        private void StopBgSound()
        {
            // Stops the free-spin start sound only during regular or gift free spins, so it does
            // not play under the scatter music.
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsGiftFreeSpins)
            {
                GameEnvironment.FreeSpinSoundModel.GetStartSpinSound().Stop();
            }
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntering += ScatterParamedEntering;
            StateMachine.Scatter.ParamedEntered += ParamedEntered;
            StateMachine.Scatter.Exited += ScatterExited;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntering -= ScatterParamedEntering;
            StateMachine.Scatter.ParamedEntered -= ParamedEntered;
            StateMachine.Scatter.Exited -= ScatterExited;

            // Cleanup also runs here, so stopping the component mid-minigame leaves no subscribed
            // touch areas in the scene.
            ResetScatterButtons();
            RemoveTouchAreasAndUnsubscribeEvents();
        }

        private void ParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // StartMiniGameActions repeats the same check; this skips it when something else has
            // already started the minigame.
            if (!isInitialized)
            {
                StartMiniGameActions();
            }
        }

        private void RemoveTouchAreasAndUnsubscribeEvents()
        {
            foreach (var button in _touchAreas)
            {
                // Unsubscribing before removal means a removed area can no longer raise
                // OnButtonTouchUp.
                button.TouchUp -= OnButtonTouchUp;
                _iconsHolder.RemoveChild(button);
            }
            _touchAreas.Clear();
        }

        private void ResetScatterButtons()
        {
            foreach (var scatter in _scattertButtons)
            {
                // Posting "up" returns each scatter icon button's state machine to its idle look
                // before the list is cleared.
                scatter.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
            }

            _scattertButtons.Clear();
        }

        private void ScatterParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            _scattertButtons.AddRange(FindScatterButtons(current));
            // Needs at least one scatter button: every touch area takes its width and height from
            // the first button's TouchableArea, placed at that scatter's position.
            CreateTouchableAreas(FindScatterIconsPositions(current), _scattertButtons.First().TouchableArea);
            // Clearing the flag lets the ParamedEntered handler run the start actions for this
            // entry.
            isInitialized = false;
        }

        /// <summary>
        /// Lazily yields the stopped entity's Position component for each scatter cell, reel by
        /// reel and row by row, matching FindScatterButtons' order.
        /// </summary>
        private IEnumerable<Vector2D> FindScatterIconsPositions(SpinResponseEx current)
        {
            var viewReels = current.ViewReels;

            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    //scatter icon
                    if (viewReels[i][j] == ScatterIconIndex)
                    {
                        var scatterEntity = GameEnvironment.ReelEngine.GetStopedEntity(i, j);
                        var position = scatterEntity.Get<Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
                        yield return position;
                    }
                }
            }
        }

        private void CreateTouchableAreas(IEnumerable<Vector2D> positions, Rectangle touchArea)
        {
            int i = 0;
            foreach (var position in positions)
            {
                // Areas start non-touchable and get DrawOrder 999 so they sit above the icons;
                // StartMiniGameActions turns touch on. The position is truncated to int for the
                // rectangle.
                var button = new Button(_game, new ContentManager(_game))
                {
                    Id = FastString.Make((i++).ToString()),
                    TouchableArea = new Rectangle((int)position.X, (int)position.Y, touchArea.Width, touchArea.Height),
                    DrawOrder = 999,
                    Active = true,
                    IsTouchable = false,
                    Visible = true,
                };

                button.TouchUp += OnButtonTouchUp;
                _touchAreas.Add(button);
                _iconsHolder.AddChild(button);
            }
        }

        private async void OnButtonTouchUp(SceneObject obj, Touch arg2, Touch arg3)
        {
            // Touch areas are removed before the awaited request, so a second tap cannot start
            // another request.
            _scatterClickSound.Play();
            RemoveTouchAreasAndUnsubscribeEvents();
            HideFreeSpinPanel();
            // The Id was written as the sequential counter in CreateTouchableAreas, so it parses
            // back to the pick index.
            var selectedIndex = int.Parse(obj.Id.String);
            var response = await _scatterMinigameRequestor.DoRequest(selectedIndex);

            if (response != null)
            {
                await StartWinAnimation(response, selectedIndex);
                await StartLoseAnimantion(response, selectedIndex);
                var current = StateMachine.MakeRequest.CurrentResponse;
                // Turns the current response into the start of non-gift free spins; e.g. with a
                // count of 2 and PossibleWins[selectedIndex] of 8, DoStart runs with 10 and
                // OnFreeSpinEvent reports 10.
                current.FreeSpins.IsBegin = true;
                current.FreeSpins.IsGift = false;
                current.FreeSpins.Count += (int)response.PossibleWins[selectedIndex];
                StateMachine.DoStart(current);
                Parent.DispatchBubblingEvent(new OnFreeSpinEvent(current.FreeSpins.Count));
            }
            else
            {
                // A null response means the request gave no result, so the state machine continues
                // without awarding spins.
                StateMachine.Resume();
            }

            ResetSkatterIconStates();
            ScatterExited();
        }

        /// <summary>
        /// Writes the picked prize on the picked button's labels and completes when its "win"
        /// transition finishes; with no buttons it returns a completed task.
        /// </summary>
        private Task StartWinAnimation(SpinMiniGameWinResponse response, int selectedIndex)
        {
            if (_scattertButtons.Any())
            {
                SetFreeSpinText(_scattertButtons[selectedIndex], response.PossibleWins[selectedIndex].ToString());
                return _scattertButtons[selectedIndex].PostStateMachineEventAsync(FastString.Make("win"));
            }

            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Reveals every unpicked prize and waits 300 ms plus the first button's "lose" enter
        /// duration, e.g. 300 + 500 = 800 ms; assumes the button list has at least
        /// PossibleWins.Length entries.
        /// </summary>
        private Task StartLoseAnimantion(SpinMiniGameWinResponse response, int selectedIndex)
        {
            var timeoutMs = 300;
            if (_scattertButtons.Any())
            {
                // The first button's lose state stands in for all of them when measuring the
                // animation length.
                var loseState = _scattertButtons.First().StateMachine.FindStateById<State>(FastString.Make("lose"));
                for (int i = 0; i < response.PossibleWins.Length; i++)
                {
                    if (i != selectedIndex)
                    {
                        SetFreeSpinText(_scattertButtons[i], response.PossibleWins[i].ToString());
                        _scattertButtons[i].StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("lose")));
                    }
                }
                if (loseState.EnterAction != null && loseState.EnterAction.Duration > 0)
                {
                    timeoutMs += (int)loseState.EnterAction.Duration;
                }
            }
            return GameTimer.Wait(timeoutMs);
        }

        /// <summary>
        /// For each scatter cell, takes the reel's scatter icon (chosen by reel index, not row),
        /// its first component as a scene object and the first Button within it. The button is made
        /// non-touchable so taps go to the overlay areas.
        /// </summary>
        private IEnumerable<Button> FindScatterButtons(SpinResponseEx current)
        {
            var viewReels = current.ViewReels;

            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    //scatter icon
                    if (viewReels[i][j] == ScatterIconIndex)
                    {
                        var scatter = GameEnvironment.ReelEngine.IconModel.Icon(i, ScatterIconIndex, true);
                        var scatterSceneObject = scatter.Components.All[0] as SceneObject;
                        if (scatterSceneObject != null)
                        {
                            var button = scatterSceneObject.Components.All.OfType<Button>().FirstOrDefault();
                            if (button != null)
                            {
                                button.IsTouchable = false;
                                yield return button;
                            }
                        }
                    }
                }
            }
        }

        private void SetFreeSpinText(SceneObject obj, string text)
        {
            // Updates every "free_spins_win" text under the object, not just the first match.
            var freeSpinNumbers = obj.FindAllById<TextSceneObject>(FastString.Make("free_spins_win"));
            foreach (var label in freeSpinNumbers)
            {
                label.Text = text;
            }
        }

        private void ShowFreeSpinPanel()
        {
            if (_fsPanel != null)
            {
                _fsPanel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("show")));
            }
        }

        private void HideFreeSpinPanel()
        {
            if (_fsPanel != null)
            {
                _fsPanel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("hide")));
            }
        }

        private void ResetSkatterIconStates()
        {
            // Visits reels 0, 2 and 4 only, posting "default" to each one's scatter icon.
            for (int i = 0; i < 5; i += 2)
            {
                var scatter = GameEnvironment.ReelEngine.IconModel.Icon(i, ScatterIconIndex, true);
                var scatterSceneObject = scatter.Components.All[0] as SceneObject;
                if (scatterSceneObject != null)
                {
                    scatterSceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
                }
            }
        }

        /// <summary>
        /// Public entry that can also be called from outside; the flag and the stop token make
        /// repeat or late calls return immediately.
        /// </summary>
        public void StartMiniGameActions()
        {
            if (isInitialized || StopToken.IsCancellationRequested)
            {
                return;
            }

            isInitialized = true;

            StopBgSound();

            if (_scatterBackgroundSound != null)
            {
                _scatterBackgroundSound.Play();
            }

            ShowFreeSpinPanel();

            foreach (var scatterButton in _scattertButtons)
            {
                var sceneObject = scatterButton.Parent as SceneObject;
                if (sceneObject != null && sceneObject.StateMachine != null)
                {
                    // Starts the "anim_1" animation on the scene object that holds each scatter
                    // button, when that object has a state machine.
                    sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("anim_1")));
                }
            }

            // Touch is enabled last, so a tap can only arrive after the sounds, panel and
            // animations have been started.
            foreach (var buttonTouchArea in _touchAreas)
            {
                buttonTouchArea.IsTouchable = true;
            }
        }
    }
}
