/*
 * Runs the multi-value pick sub-game: each server answer becomes a win or lose round message, with
 * the level rising on each win and a fail counter rising on each lose. The engine calls back into
 * it to decide whether a pick may be sent, whether the round must stop before a video level, and
 * what to do when video and view rounds become ready. A win that reaches level 3, 6 or 9 plays a
 * random win video, and reaching three fails jumps to the lose video. The constructor rebuilds
 * level and fails from the server step history so a resumed game can be replayed, and after the
 * bonus closes the unpicked items are revealed dimmed before the finish popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.MainObjects;
using MinigameEngine.Infrastructure.Messaging;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class FonzieGame : ISubGame50
    {
        private const int FONZIE_ROUND_INDEX = 13;
        private const int LOSE_VIDEO_INDEX = 14;
        private const int FINISH_POPUP_INDEX = 23;

        private const int MAX_FAILS = 3;

        private const string LEVEL_PATTERN = "level";
        private const string FAILS_PATTERN = "countFails";
        private const string STATIC_PATTERN = "_static";

        /// <summary>
        /// Starts at 300 and only grows, so each later message is drawn above earlier ones: the
        /// first message gets 300, the next 301.
        /// </summary>
        private int _drawOrder = 300;
        private int _currentLevel;
        private int _countFails;

        private bool _isShownUnselectedItems;
        private bool _isVideoPlayed;
        /// <summary>
        /// Level the next pick would reach if it wins; it is raised before the result is known so
        /// the round can be stopped ahead of a video level.
        /// </summary>
        private int _potentialNextLevel;
        private bool _isBonusGameClosed;
        private readonly IMiniGame _miniGameEngine;
        private RoundMessage _showUnSelectedItems;

        /// <summary>
        /// Round indexes of the win videos still available; each one is removed once drawn, so a
        /// video is not repeated within one game.
        /// </summary>
        private readonly List<int> _win_videos = new List<int> { 15, 16, 17, 18, 19, 20, 21, 22 };
        /// <summary>
        /// Levels after which a win video is played; the position in this array is also sent as
        /// "videoRound", so level 3 gives 0, 6 gives 1 and 9 gives 2.
        /// </summary>
        private readonly int[] _levelsNeedShowVideo = {3,6,9};

        public int FinishPopupIndex
        {
            get
            {
                return FINISH_POPUP_INDEX;
            }
        }

        public int RoundIndex
        {
            get
            {
                return FONZIE_ROUND_INDEX;
            }
        }

        public int AvailablePicks
        {
            get
            {
                return 15;
            }
        }

        public bool IsWin { get; private set; }

        public IRoundMessage RestoreMessage { get; private set; }

        public FonzieGame(IMiniGame miniGameEngine, CommonResponse bonusMessage, IRoundMessage initMessage)
        {
            _miniGameEngine = miniGameEngine;

            // Every server value is exposed to the round together with its index list, so a
            // response with 4 values gives indexes 0, 1, 2, 3.
            initMessage.OtherValues = bonusMessage.values.Cast<object>();
            var indexes = new List<int>();
            for (var i = 0; i < bonusMessage.values.Length; i++)
            {
                indexes.Add(i);
            }
            initMessage.SetValue("valueIndexes", indexes);
            initMessage.Picks = AvailablePicks;

            if (bonusMessage.bonus_step_history != null)
            {
                // The first history entry is skipped and only the remaining steps are counted as
                // picks.
                var winLooseHistory = bonusMessage.bonus_step_history.Skip(1).ToList();
                if (winLooseHistory.Count > 0)
                {
                    // формирование ходов для восстановления предыдущей истории конкурса
                    RestoreMessage = new RoundMessage(MessageResult.RestoreStep);
                    var states = new List<object>();
                    var history = new List<int>();

                    foreach (var step in winLooseHistory)
                    {
                        // A step counts as a win only when its first icon is 1; any other value is
                        // a lose.
                        if (step.icons[0] == 1)
                        {
                            states.Add("win");
                            _currentLevel++;
                        }
                        else
                        {
                            states.Add("lose");
                            _countFails++;
                        }
                        history.Add(step.userSelection);
                    }
                    // Aligns the predicted level with the restored one, otherwise the first pick
                    // after a restore would be compared against level 0 and stop the round at the
                    // wrong level.
                    _potentialNextLevel = _currentLevel; // для исключения случаев пересечения уровней с выводом видео

                    IncreaseDrawOrder(RestoreMessage);
                    RestoreMessage.SelectionArgs = new SelectionEventArgs(history, -1);
                    RestoreMessage.AllValues = states;

                    // Restored counters are sent as text: 0 stays "0", while 2 becomes "2_static".
                    RestoreMessage.SetValue(FAILS_PATTERN, GetRestoredMessageValue(_countFails));
                    RestoreMessage.SetValue(LEVEL_PATTERN, GetRestoredMessageValue(_currentLevel));
                }
            }
        }

        /// <summary>
        /// An iterator, so levels, fails and IsWin change only when the engine enumerates the
        /// messages, and in the order they are yielded.
        /// </summary>
        public IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, IRoundMessage roundMessage, bool isBonusGameClosed)
        {
            _isBonusGameClosed = isBonusGameClosed;

            if (isBonusGameClosed)
            {
                // On the closing response the outcome is read from the icon at the user's
                // selection; on open responses it is read from the first icon.
                yield return GetSelectedResultMessage(roundMessage, bonusMessage.icons[bonusMessage.userSelection]);

                if (IsWin)
                {
                    yield return new RoundMessage(MessageResult.StopMusic);
                }

                // проигрываем видео, если оно положено после этого хода
                foreach (var message in GetShowVideoMessage())
                {
                    yield return message;
                }

                // все проигрунные варианты выбора
                _showUnSelectedItems = new RoundMessage(MessageResult.SetRoundStartState)
                {
                    States = bonusMessage.icons.Select(t => t == 0 ? "dim_lose" : "dim_win").ToList()
                };
                _showUnSelectedItems.SetValue("lastMessage", true);
            }
            else
            {
                yield return GetSelectedResultMessage(roundMessage, bonusMessage.icons[0]);
                foreach (var message in GetShowVideoMessage())
                {
                    yield return message;
                }
            }
        }

        public void OnRoundReady(RoundReadyEventArgs e)
        {
            // Video rounds arrive here twice: the first call starts playback, and the second, with
            // _isVideoPlayed still set, returns to the pick round through ClosePopup.
            if (_miniGameEngine.CurrentRound.Type == RoundType.Video && !_isShownUnselectedItems)
            {
                if (_isVideoPlayed)
                {
                    ClosePopup();
                    return;
                }
                _isVideoPlayed = true;
                var message = new RoundMessage { Result = MessageResult.PlayVideo };
                SetVideoRoundLevel(message);
                _miniGameEngine.ProceedMessage(message, true);
            }
            else if (_isBonusGameClosed)
            {
                // After the bonus is closed a view round is completed once, unless its context
                // already carries RoundComplite, which keeps it from being completed again.
                if (_miniGameEngine.CurrentRound.Type == RoundType.View &&
                    e.RoundContext.Result != MessageResult.RoundComplite)
                {
                    _miniGameEngine.ProceedMessage(new RoundMessage(MessageResult.RoundComplite), false);
                }
            }
            else if (_miniGameEngine.CurrentRound.Type != RoundType.Video) // если это не запуск видео ролика
            {
                // Drops the increment made in CanSentUserSelection for a pick that did not win, so
                // predictions stay one step ahead of the real level.
                _potentialNextLevel = _currentLevel;
                _miniGameEngine.CurrentRound.Start();
            }
        }

        private IMessageCore GetSelectedResultMessage(IRoundMessage roundMessage, int selectedValue)
        {
            if (selectedValue == 1) // win
            {
                IsWin = true;
                roundMessage.Result = MessageResult.WinBonus;
                roundMessage.SetValue(LEVEL_PATTERN, ++_currentLevel);
            }
            else // lose
            {
                IsWin = false;
                roundMessage.Result = MessageResult.LooseBonus;
                roundMessage.SetValue(FAILS_PATTERN, ++_countFails);
            }

            IncreaseDrawOrder(roundMessage);

            return roundMessage;
        }

        /// <summary>
        /// Post-increment gives the current value to this message and leaves the next one ready.
        /// </summary>
        private void IncreaseDrawOrder(IRoundMessage roundMessage)
        {
            roundMessage.SetValue("drawOrder", _drawOrder++);
        }

        /// <summary>
        /// Ends with a plain message in every case; that same message is the payload of any
        /// NextRoundMessage yielded before it.
        /// </summary>
        private IEnumerable<IMessageCore> GetShowVideoMessage()
        {
            var message = new RoundMessage();

            // Если три раза ошибся уходим сразу на финиш
            if (_countFails == MAX_FAILS)
            {
                yield return new RoundMessage(MessageResult.RoundComplite);
                yield return new NextRoundMessage(LOSE_VIDEO_INDEX, message);
            }

            // если достигнут уровень с видео, проигрываем случайное видео
            if (IsWin && _levelsNeedShowVideo.Contains(_currentLevel))
            {
                yield return new RoundMessage(MessageResult.RoundComplite);
                yield return new NextRoundMessage(GetRamdomVideo(), message);
            }

            yield return message;
        }

        private int GetRamdomVideo()
        {
            // A uniform index over the remaining videos; with 8 left, Next(0, 8) returns 0 to 7.
            var rnd = new Random();

            var index = rnd.Next(0, _win_videos.Count);

            var videoId = _win_videos[index];
            _win_videos.Remove(videoId);

            return videoId;
        }

        private void SetVideoRoundLevel(RoundMessage message)
        {
            var levelNumber = 0;
            // A lose or a level outside 3, 6 and 9 leaves videoRound at 0.
            if (IsWin)
            {
                for (int i = 0; i < _levelsNeedShowVideo.Length; i++)
                {
                    if (_currentLevel == _levelsNeedShowVideo[i]){
                        levelNumber = i;
                        break;
                    }
                }
            }
            message.SetValue("videoRound", levelNumber);
        }

        public bool CanSentUserSelection(SelectionEventArgs e)
        {
            var scene = ((ComplexGameComponent)_miniGameEngine.CurrentRound.Scene);
            // A skip, whether by send type or because the scene shows a "skip" object, closes the
            // video and is never forwarded as a pick.
            if (e.SendType == SendType.Skip || scene.FindById<SceneObject>("skip") != null)
            {
                ClosePopup();
                return false;
            }

			// Example: at level 2 the prediction becomes 3, so the round is stopped before the
			// answer arrives and no further picks are taken ahead of the video.
			if (_levelsNeedShowVideo.Contains(++_potentialNextLevel))
			{
                _miniGameEngine.CurrentRound.Stop(false);
            }

            return true;
        }

        public void OnRoundLoaded()
        {
            // Only fires when dimmed states were prepared by the closing response, and marks them
            // shown so OnRoundReady stops treating video rounds as playback.
            if (_showUnSelectedItems != null && _miniGameEngine.CurrentRound.Type == RoundType.View)
            {
                _isShownUnselectedItems = true;
                _miniGameEngine.ProceedMessage(_showUnSelectedItems, false);
            }
        }

        private void ClosePopup()
        {
            // Reset first so the next video round starts playback again instead of closing.
            _isVideoPlayed = false;

            // IsRemoveFromDelayRounds is set, and the message carries the current videoRound
            // value, when the engine is sent back to the pick round.
            var message = new RoundMessage { IsRemoveFromDelayRounds = true };
            SetVideoRoundLevel(message);
            _miniGameEngine.ProceedMessage(new NextRoundMessage(FONZIE_ROUND_INDEX, message), true);
            _miniGameEngine.CurrentRound.Start();
        }

        private static object GetRestoredMessageValue(int value)
        {
            return value == 0 ? value.ToString() : value + STATIC_PATTERN;
        }
    }
}
