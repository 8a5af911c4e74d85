/*
 * Builds a debug panel where the user sets a spin count with -10, +10, -1 and +1 buttons and then
 * runs that many cheat spins in a row. Initiliaze must run before Selected, because it creates the
 * panel, the fade overlay, the count label and the start button that every other method uses. The
 * start button switches between running and stopped. Start then loops while running: it sends a
 * request for each spin, copies balance and experience from the response, and waits 400 ms. The
 * final spin goes through the normal stop-and-spin events instead, and a full-screen fade blocks
 * input while the loop runs.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class CustomCheatSpinsSender
    {
        private static readonly Color BUTTON_ENABLE_COLOR = Color.Aqua;
        private static readonly Color BUTTON_DISABLED_COLOR = new Color(49, 91, 119);
        private static readonly Color BUTTON_TEXT_ENABLE_COLOR = Color.Fuchsia;
        private static readonly Color BUTTON_TEXT_DISABLED_COLOR = new Color(69, 31, 94);
        private readonly string START_BUTTON_CAPTION = AppResources.Popups_btnName_Start;
        private readonly string STOP_BUTTON_CAPTION = "STOP";

        private readonly Game _game;
        private readonly GameStateMachineComponent _gameStateMachineComponent;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly GameSession _gameSession;
        private readonly IHierarchicContentManager _textContentManager;

        /// <summary>
        /// The remaining spin count, starting at 0. The minus buttons are disabled whenever
        /// pressing them would take it below zero.
        /// </summary>
        private int _spinCount;

        private ColoringSceneObject _spinsPanel;
        /// <summary>
        /// Holds only the non-positive buttons, each with its delta, so CheckEnableButtons can test
        /// each one against the current count.
        /// </summary>
        private readonly List<Tuple<CustomCheatConfigPanel, int>> _minusBtns = new List<Tuple<CustomCheatConfigPanel, int>>();
        private CustomCheatConfigPanel _countSpinsLabel;
        private CustomCheatConfigPanel _startBtn;
        private CustomCheatSenderState _currentCustomCheatSenderState;
        private ColoringSceneObject _fade;

        public CustomCheatSpinsSender(Game game, GameStateMachineComponent gameStateMachineComponent, MachinesEventAggregator machinesEventAggregator, GameSession gameSession, IHierarchicContentManager textContentManager)
        {
            _game = game;
            _gameStateMachineComponent = gameStateMachineComponent;
            _machinesEventAggregator = machinesEventAggregator;
            _gameSession = gameSession;
            _textContentManager = textContentManager;
        }

        public void Initiliaze(CustomCheatConfigPanel spinsBtn, ColoringSceneObject navigatePanel, int distance)
        {
            var spinsBtnPosX = spinsBtn.Model.Position.X;
            _spinsPanel = new ColoringSceneObject(_game, new Color(0, 0, 0, 200), default(RectangleF));

            navigatePanel.AddChild(_spinsPanel);

            // Layout example: with a 100x60 spins button and distance 5, change buttons are 50x30.
            // The -10 button sits at (110,5), +10 at (165,5), and the second row at y=40.
            var btnSize = new Size((int)(spinsBtn.Model.Size.Width * 0.5f), (int)(spinsBtn.Model.Size.Height * 0.5f));

            var m10Btn = CreateChangeSpinCountButton(btnSize, new Vector2D(spinsBtn.Model.Size.Width + distance * 2, distance), -10);
            var p10Btn = CreateChangeSpinCountButton(btnSize, new Vector2D(m10Btn.Model.Position.X + btnSize.Width + distance, distance), 10);
            var secondBtnLinePositionY = m10Btn.Model.Position.Y + btnSize.Height + distance;
            CreateChangeSpinCountButton(btnSize, new Vector2D(m10Btn.Model.Position.X, secondBtnLinePositionY), -1);
            CreateChangeSpinCountButton(btnSize, new Vector2D(p10Btn.Model.Position.X, secondBtnLinePositionY), 1);
            var changeBtnSprite = p10Btn;

            // With the numbers above the panel is (100+10)*2=220 wide and 2*(30+10)=80 high, which
            // fits the +10 button's right edge at 215.
            _spinsPanel.Model.Size = new Size((spinsBtn.Model.Size.Width + distance * 2) * 2, 2 * (changeBtnSprite.Model.Size.Height + distance * 2));
            // A negative Y of -(80+5)=-85 places the panel above its parent, starting 5 to the
            // left of the spins button.
            _spinsPanel.Model.Position = new Vector2D(spinsBtnPosX - distance, -_spinsPanel.Model.Size.Height - distance);

            _spinsPanel.IsTouchable = true;
            _spinsPanel.TouchableArea = new Rectangle(0, 0, _spinsPanel.Model.Size.Width, _spinsPanel.Model.Size.Height);
            
            // Must run after the panel's position is set, because the fade's offset is computed
            // from that position.
            CreateFadeScene();

            _countSpinsLabel = new CustomCheatConfigPanel(_game, Color.Yellow, Color.Fuchsia, new RectangleF(distance, distance, spinsBtn.Model.Size.Width, btnSize.Height), _textContentManager)
            {
                Text = _spinCount.ToString()
            };
            _spinsPanel.AddChild(_countSpinsLabel);

            _startBtn = new CustomCheatConfigPanel(_game, Color.Red, Color.Black, new RectangleF(distance, secondBtnLinePositionY, spinsBtn.Model.Size.Width, btnSize.Height), _textContentManager)
            {
                Text = START_BUTTON_CAPTION
            };
            _startBtn.TouchUp += StartBtnOnTouchUp;
            _spinsPanel.AddChild(_startBtn);

            CheckEnableButtons();

            // The panel starts hidden and only Selected opens it.
            Close();
        }

        /// <summary>
        /// Adds up the positions of the panel and all its ancestors to get its absolute offset. It
        /// then shifts the fade back by that offset so that, as the panel's child, it covers the
        /// whole canvas. Example: panel at (-5,-85) inside a parent at (300,600) gives an offset of
        /// (295,515), so the fade starts at the canvas left minus 295.
        /// </summary>
        private void CreateFadeScene()
        {
            var canvasRect = _game.GraphicsDevice.CoordinateSystem;

            var offset = Vector2D.Zero;
            SceneObject currentComponent = _spinsPanel;
            while (currentComponent != null)
            {
                offset += new Vector2D(currentComponent.Model.Position.X, currentComponent.Model.Position.Y);

                currentComponent = currentComponent.Parent as SceneObject;
                if (currentComponent == null) break;
            }

            var canvas = new RectangleF(canvasRect.Left - offset.X, canvasRect.Top - offset.Y, canvasRect.Width, canvasRect.Height);
            _fade = new ColoringSceneObject(_game, new Color(0, 0, 0, 200), canvas)
            {
                IsTouchable = true,
                TouchableArea = new Rectangle(0, 0, canvasRect.Width, canvasRect.Height)
            };
            _spinsPanel.AddChild(_fade);
            SetActive(_fade, false);
        }

        /// <summary>
        /// Pressing during a run only sets Stopped. The loop in Start sees this at its next check
        /// and exits after any request or delay already in progress.
        /// </summary>
        private void StartBtnOnTouchUp(SceneObject sceneObject, Touch touch, Touch arg3)
        {
            if (_currentCustomCheatSenderState == CustomCheatSenderState.Running)
            {
                _currentCustomCheatSenderState = CustomCheatSenderState.Stopped;
                _startBtn.Text = START_BUTTON_CAPTION;
                return;
            }

            // A run can start only with a positive count while stopped.
            if (_spinCount > 0 && _currentCustomCheatSenderState == CustomCheatSenderState.Stopped)
            {
                _currentCustomCheatSenderState = CustomCheatSenderState.Running;
                _startBtn.Text = STOP_BUTTON_CAPTION;
                Start();
            }
        }

        /// <summary>
        /// Toggles the panel, using the Active flag that SetActive sets.
        /// </summary>
        public void Selected()
        {
            if (_spinsPanel.Active)
            {
                Close();
            }
            else
            {
                Open();
            }
        }

        /// <summary>
        /// Decrements before each spin, so the last spin is the one that reaches zero. With a count
        /// of 3, spins two and one are sent silently through DoRequest with 400 ms pauses. At zero,
        /// CustomCheatPressed runs and Stop then Spin are raised so the regular flow plays that
        /// spin.
        /// </summary>
        private async void Start()
        {
            SetActive(_fade, true);

            while (_currentCustomCheatSenderState == CustomCheatSenderState.Running && _spinCount > 0)
            {
                _spinCount--;
                _gameStateMachineComponent.SetCheatFromDevice();
                _countSpinsLabel.Text = _spinCount.ToString();

                if (_spinCount == 0)
                {
                    // The count changed without a button press here, so the minus buttons are
                    // re-evaluated.
                    CheckEnableButtons();
                    _gameStateMachineComponent.CustomCheatPressed();

                    _machinesEventAggregator.Stop.OnNext(Unit.Nothing);
                    _machinesEventAggregator.Spin.OnNext(Unit.Nothing);
                }
                else
                {
                    var spinResponse = await _gameStateMachineComponent.DoRequest();

                    // A null response ends the run early and leaves the remaining count as it is.
                    if (spinResponse == null)
                    {
                        break;
                    }

                    _gameSession.Balance = spinResponse.UserStatus.Balance;
                    // Adds only the difference between the server's experience and the session's,
                    // so the session ends up matching the server value.
                    var xp = spinResponse.UserStatus.Experience - _gameSession.Experience;
                    _gameSession.AddExperience(xp);

                    await System.Threading.Tasks.Task.Delay(400);
                }
            }

            // Runs after every way out of the loop (finished, stopped, or null response), hiding
            // the fade and resetting the button caption.
            SetActive(_fade, false);
            _currentCustomCheatSenderState = CustomCheatSenderState.Stopped;
            _startBtn.Text = START_BUTTON_CAPTION;
        }

        private void Open()
        {
            SetActive(_spinsPanel, true);
        }

        private void Close()
        {
            SetActive(_spinsPanel, false);
        }

        /// <summary>
        /// Positive deltas get a "+" prefix, while negatives already print their minus sign: 10
        /// gives "+10" and -10 gives "-10".
        /// </summary>
        private CustomCheatConfigPanel CreateChangeSpinCountButton(Size labelSize, Vector2D position, int value)
        {
            var pos = new RectangleF(position.X, position.Y, labelSize.Width, labelSize.Height);
            var btn = new CustomCheatConfigPanel(_game, BUTTON_ENABLE_COLOR, BUTTON_TEXT_ENABLE_COLOR, pos, _textContentManager);
            string labelValue = "";

            if (value > 0)
            {
                labelValue = "+";
            }
            else
            {
                _minusBtns.Add(new Tuple<CustomCheatConfigPanel, int>(btn, value));
            }

            btn.Text = labelValue + value;
            btn.TouchUp += (o, touch, arg3) =>
            {
                _spinCount += value;
                _countSpinsLabel.Text = _spinCount.ToString();
                CheckEnableButtons();
            };
            _spinsPanel.AddChild(btn);

            return btn;
        }

        /// <summary>
        /// Example: with a count of 7, the -10 button is disabled because 7-10&lt;0, while -1 stays
        /// enabled.
        /// </summary>
        private void CheckEnableButtons()
        {
            foreach (var minusBtn in _minusBtns)
            {
                var cheatButton = minusBtn.Item1;
                if (_spinCount + minusBtn.Item2 >= 0)
                {
                    cheatButton.IsTouchable = true;
                    cheatButton.Color = BUTTON_ENABLE_COLOR;
                    cheatButton.TextColor = BUTTON_TEXT_ENABLE_COLOR;
                }
                else
                {
                    cheatButton.IsTouchable = false;
                    cheatButton.Color = BUTTON_DISABLED_COLOR;
                    cheatButton.TextColor = BUTTON_TEXT_DISABLED_COLOR;
                }
            }
        }

        /// <summary>
        /// Sets both Active and Visible, so a hidden object also stops counting as active for
        /// Selected.
        /// </summary>
        private void SetActive(DrawableGameComponent sceneObject, bool enable)
        {
            sceneObject.Active = enable;
            sceneObject.Visible = enable;
        }
    }
}
