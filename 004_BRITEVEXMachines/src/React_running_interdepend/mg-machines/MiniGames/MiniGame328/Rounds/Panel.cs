/*
 * Runs the bonus panel around each round. It holds the picks and total-win texts, the map, the
 * info table and the win item, and swaps round scenes in and out of a placeholder. SetRound hands
 * the round its BigCityDto. WaitRoundResults replaces that dto with the round's result, so later
 * reads of RoundIndex or WinPosition see the new round. Animation plays each pick, and a per-frame
 * handler loops the pick-again message while it is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    internal class Panel : SceneBase
    {
        /// <summary>
        /// Current round data. WaitRoundResults replaces it, which moves RoundIndex forward for
        /// Prepare, Restore and the animations.
        /// </summary>
        private BigCityDto _initDto;
        private TextSceneObject _pickTxt;
        private TextSceneObject _totalWinTxt;
        private SceneObject _totalWinAnimObject;
        private SceneObject _roundPlaceholder;
        private SceneObject _map;
        private SceneObject _info;
        private BaseRound _currentRound;
        private SceneObject _itemWin;
        private SceneObject _itemSkins;
        /// <summary>
        /// Length of the first score point's show state, reused as the flight time for every point
        /// and for the win item.
        /// </summary>
        private int _pointFlyDuration;
        /// <summary>
        /// Next slot in _points and _fireWorks. Animation advances it and Prepare resets it to
        /// zero.
        /// </summary>
        private int _activePointIndex;
        private SceneObject _message;
        private MessageState _messageState;
        private double _timeToShow;
        private bool _isDisposed;
        /// <summary>
        /// Enter action of the message's show state. Its Done event drives the message replay loop.
        /// </summary>
        private AbstractIntervalAction _messagaShowAction;

        private readonly List<SceneObject> _mapHolders = new List<SceneObject>();
        private readonly List<SceneObject> _points = new List<SceneObject>();
        private readonly List<SceneObject> _fireWorks = new List<SceneObject>();

        protected override string ScenePath
        {
            get { return "bonus/panel/scene.object"; }
        }

        public Panel(BigCityDto dto)
        {
            _initDto = dto;
        }

        public int RoundIndex
        {
            get { return _initDto.RoundIndex; }
        }

        protected override void OnInitialize()
        {
            _pickTxt = Scene.BFSearch<TextSceneObject>("picks");
            _totalWinTxt = Scene.BFSearch<TextSceneObject>("win_text");
            _roundPlaceholder = Scene.BFSearch<SceneObject>("round_holder");
            _map = Scene.BFSearch<SceneObject>("map");
            _info = Scene.BFSearch<SceneObject>("table_text");
            _itemWin = Scene.BFSearch<SceneObject>("win_item");
            _itemSkins = _itemWin.BFSearch<SceneObject>("skin");
            _totalWinAnimObject = Scene.BFSearch<SceneObject>("total_win_glow");
            _message = Scene.BFSearch<SceneObject>("pick_again");

            // Looks up five map holders and five point and firework pairs by numbered name; each
            // name's suffix equals its list index.
            for (int i = 0; i < 5; i++)
            {
                _mapHolders.Add(Scene.BFSearch<SceneObject>(string.Format("map_holder_{0}", i)));
            }

            for (int i = 0; i < 5; i++)
            {
                _points.Add(Scene.BFSearch<SceneObject>(string.Format("score_{0}", i)));
                _fireWorks.Add(Scene.BFSearch<SceneObject>(string.Format("firework_{0}", i)));
            }

            _pointFlyDuration = (int)_points.First().FindStateDuration("show");
            Scene.Game.FramePulsate += GameOnFramePulsate;
            _messagaShowAction = _message.StateMachine.FindStateById<State>("show").EnterAction;
            _messagaShowAction.Done += MessageOnDone;
        }

        protected override void Init()
        {
            Prepare();
        }

        public void Prepare()
        {
            // Frees the point slots for a new round. Texts and state names come from the current
            // dto; for example, RoundIndex 2 selects text_2, level_2 and round_2.
            _activePointIndex = 0;
            TextHelpers.ChangeText(_pickTxt, _initDto.Picks);
            TextHelpers.ChangeText(_totalWinTxt, _initDto.TotalWin);
            StateHelpers.ToState(_info, string.Format("text_{0}", RoundIndex));
            StateHelpers.ToState(_map, string.Format("level_{0}", RoundIndex));
            StateHelpers.ToState(_itemSkins, string.Format("round_{0}", RoundIndex));
            _messageState = MessageState.None;
            foreach (var point in _points)
            {
                StateHelpers.ToState(point, "default");
            }
            StateHelpers.ToState(_itemWin, "default");
        }

        public async Task<bool> WaitRoundResults(Processor processor)
        {
            _initDto = await _currentRound.WaitForResult(processor);
            // True only when the round was won and the new index is still below 5, so a win that
            // returns RoundIndex 5 ends the sequence.
            return _initDto.WinRound && _initDto.RoundIndex < 5;
        }

        public void PicksUpdate(int picks)
        {
            TextHelpers.ChangeText(_pickTxt, picks);
        }

        public void TotalWinUpdate(long totalWin)
        {
            TextHelpers.ChangeText(_totalWinTxt, totalWin);
        }

        /// <summary>
        /// A null dto falls back to the stored one. The round is prepared with this panel before
        /// its scene is attached.
        /// </summary>
        public void SetRound(BaseRound round, BigCityDto dto = null)
        {
            _currentRound = round;
            round.Prepare(dto ?? _initDto, this);
            _roundPlaceholder.AddChild(round.Scene);
        }

        public void RemoveRound()
        {
            _roundPlaceholder.RemoveChild(_currentRound.Scene, ComponentRemoveMode.Dispose);
        }

        public void Restore()
        {
            // A non-negative WinPosition means the round was already won, so the map goes straight
            // to its win state.
            if (_initDto.WinPosition >= 0)
            {
                StateHelpers.ToState(_map, string.Format("level_{0}_win", RoundIndex));
            }
        }

        private void MessageOnDone()
        {
            if (_messageState == MessageState.Showing)
            {
                _messageState = MessageState.Replay;
            }
        }

        private void GameOnFramePulsate(GameTime gameTime)
        {
            // None stops the loop, and frames arriving after Dispose are ignored.
            if (_messageState == MessageState.None || _isDisposed)
            {
                return;
            }

            if (_messageState == MessageState.ToShow || _messageState == MessageState.Replay)
            {
                // The enum's numeric value doubles as the delay in seconds, so ToShow and Replay
                // can wait different times before the message shows.
                _timeToShow = gameTime.TotalTime.TotalSeconds + (int)_messageState;
                _messageState = MessageState.Delay;
            }

            double now = gameTime.TotalTime.TotalSeconds;
            // Passing through default replays show from its start. MessageOnDone then sets Replay,
            // which schedules the next showing.
            if (now > _timeToShow && _messageState != MessageState.Showing)
            {
                _messageState = MessageState.Showing;
                StateHelpers.ToState(_message, "default");
                StateHelpers.ToState(_message, "show");
            }
        }

        public void EnableShowMessage(bool enable)
        {
            _messageState = enable ? MessageState.ToShow : MessageState.None;
        }

        public override void Dispose()
        {
            _isDisposed = true;
            Scene.Game.FramePulsate -= GameOnFramePulsate;
            _messagaShowAction.Done -= MessageOnDone;
            base.Dispose();
        }

        public void MapStartAnimation()
        {
            // Only before a win: going through default first means the level state is entered
            // again instead of left as it is.
            if (_initDto.WinPosition < 0)
            {
                StateHelpers.ToState(_map, "default");
                StateHelpers.ToState(_map, string.Format("level_{0}", RoundIndex));
            }
        }

        public async Task Animation(Vector2D position, SceneObject selectedItem, long levelAmount, bool isWin, bool isAllowSound = true)
        {
            // Each call takes the next of the five point and firework slots, so at most five picks
            // fit between Prepare calls.
            var firework = _fireWorks[_activePointIndex];
            firework.Model.Position = position;
            // Removing and disposing the sounds is permanent, so this firework also stays silent
            // on later picks.
            if (!isAllowSound)
            {
                var sounds = firework.FindByType<BaseSoundSceneObject>();
                foreach (var sound in sounds)
                {
                    firework.RemoveChild(sound, ComponentRemoveMode.Dispose);
                }
            }
            StateHelpers.ToState(firework, "show");

            var point = _points[_activePointIndex++];
            if (levelAmount > 0)
            {
                TextHelpers.ChangeText(point, levelAmount);
            }
            else
            {
                TextHelpers.ChangeText(point, "");
            }
            point.Model.Position = position;

            // WinRound is not awaited, so the win item's flight runs alongside the point's flight.
            if (isWin)
            {
                WinRound(position);
            }

            await StateHelpers.ToStateAsync(point, "show");
            StateHelpers.ToState(point, "move");

            // Selected items show the amount only in rounds below 3.
            if (selectedItem != null && RoundIndex < 3)
            {
                TextHelpers.ChangeText(selectedItem, levelAmount);
                StateHelpers.ToState(selectedItem, "static");
            }

            // The point flies into the total-win text over _pointFlyDuration, and then the glow
            // restarts from default.
            await ActionHelpers.MoveAsync(point, _totalWinTxt, _pointFlyDuration);
            StateHelpers.ToState(_totalWinAnimObject, "default");
            StateHelpers.ToState(_totalWinAnimObject, "show");
        }

        private async void WinRound(Vector2D startPosition)
        {
            _itemWin.Model.Position = startPosition;
            await StateHelpers.ToStateAsync(_itemWin, "show");
            StateHelpers.ToState(_itemWin, "move");
            // Flies to the holder after the current round; for example, RoundIndex 1 targets
            // map_holder_2. With five holders, this needs RoundIndex below 4.
            await ActionHelpers.MoveAsync(_itemWin, _mapHolders[RoundIndex + 1], _pointFlyDuration);
            StateHelpers.ToState(_map, string.Format("level_{0}_win", RoundIndex));
        }
    }
}
