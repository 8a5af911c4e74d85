/*
 * Runs a round-by-round bonus game on the minigame engine, one pick per round. The constructor
 * picks the starting round, either fresh or from the step history. ConvertResponceToMessage turns
 * each server response into result messages and moves to the next round. ShowVideo restarts the
 * engine on the round before the current one and then queues a Resurrect message and a
 * "lastMessage" message. Two flags tie the callbacks together: _isNeedShowVideo is consumed by
 * OnRoundLoaded, and _isNeedStartRoundAnimation is set by CreateLastMessage and consumed by
 * OnRoundReady.
 */
namespace BRITEVEX.Machines.MiniGames
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MinigameEngine.Infrastructure.Interface;
    using MinigameEngine.Infrastructure.Messaging;

    using BRITEVEX.Machines.Utils;
    using BRITEVEX.Shared.API.Model.GameNRE;

    using MinigameEngine.Core.Messaging;

    #endregion

    internal class RichieGame : ISubGame50
    {
        #region Constants

        private const int VIDEO_LOSE_INDEX = 11;

        private const int VIDEO_WIN_INDEX = 12;

        /// <summary>
        /// Playable rounds sit on even indexes from START_ROUND_INDEX, and each step moves by two.
        /// The odd index just before each one is the round that ShowVideo replays.
        /// </summary>
        private const int ROUND_MOVE_INDEX = 2;

        private const int START_ROUND_INDEX = 2;

        private const int FINISH_POPUP_INDEX = 24;

        /// <summary>
        /// Totals below 1000 get the "normal" total-win form, and totals of 1000 or more get
        /// "wide".
        /// </summary>
        private const int MIN_WIDE_TOTAL_WIN = 1000;

        private readonly IMiniGame _miniGameEngine;

        private int _currentRoundIndex;

        private bool _isBonusGameClosed;

        /// <summary>
        /// Starts true so the first OnRoundLoaded plays the video; a restore clears it.
        /// </summary>
        private bool _isNeedShowVideo = true;

        private bool _isNeedStartRoundAnimation;

        private bool _isRestored;

        private int _totalWin;

        #endregion

        #region Public Properties

        public bool IsWin { get; private set; }

        public int RoundIndex
        {
            get
            {
                return _currentRoundIndex;
            }
        }

        public int FinishPopupIndex
        {
            get
            {
                return FINISH_POPUP_INDEX;
            }
        }

        public int AvailablePicks
        {
            get
            {
                return 1;
            }
        }

        public IRoundMessage RestoreMessage { get; private set; }

        #endregion

        #region Constructors and Destructors

        public RichieGame(IMiniGame miniGameEngine, CommonResponse bonusMessage, IRoundMessage initMessage)
        {
            _miniGameEngine = miniGameEngine;

            initMessage.Picks = AvailablePicks;

            // Without step history the game starts fresh at round 2, with the total taken from the
            // response amount. _totalWin stays 0 here, so the form set below is "normal".
            if (bonusMessage.bonus_step_history == null)
            {
                _currentRoundIndex = START_ROUND_INDEX;

                initMessage.TotalWin = (int)bonusMessage.amount;
            }
            else
            {
                _isRestored = true;
                _isNeedShowVideo = false;

                var currentRound = bonusMessage.bonus_step_history.Length - 1;

                // The last history entry holds the running total.
                initMessage.TotalWin = _totalWin = (int)bonusMessage.bonus_step_history[currentRound].amount;

                // For example, three history entries give currentRound 2 and a round index of 2 +
                // 2*2 = 6.
                _currentRoundIndex = START_ROUND_INDEX + currentRound * ROUND_MOVE_INDEX;
            }

            SetTotalWinForm(initMessage);
        }

        #endregion

        #region Public Methods and Operators

        public void OnRoundReady(RoundReadyEventArgs e)
        {
            if (_miniGameEngine.CurrentRound.Type == MinigameEngine.Infrastructure.Enums.RoundType.Normal)
            {
                // After a restore, the first normal round replays the video once instead of
                // running the start animation.
                if (_isRestored)
                {
                    _isRestored = false;

                    ShowVideo(false);

                    return;
                }

                // Runs once per CreateLastMessage call and is skipped after the bonus closes.
                // VIDEO_LOSE_INDEX is passed here cast to a message result.
                if (_isNeedStartRoundAnimation && !this._isBonusGameClosed)
                {
                    _isNeedStartRoundAnimation = false;

                    _miniGameEngine.ProceedMessage(new RoundMessage((MinigameEngine.Infrastructure.Messaging.MessageResult)VIDEO_LOSE_INDEX), false);
                }
            }
        }

        public bool CanSentUserSelection(SelectionEventArgs e)
        {
            // Popup-close selections are handled here and not sent on.
            if (e.SendType == MinigameEngine.Infrastructure.Enums.SendType.ClosePopup)
            {
                ClosePopup();

                return false;
            }

            return true;
        }

        public void OnRoundLoaded()
        {
            if (_isNeedShowVideo)
            {
                _isNeedShowVideo = false;

                ShowVideo(false);
            }
        }

        public IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, 
                                                                  IRoundMessage roundMessage, bool isBonusGameClosed)
        {
            // Re-arms the video so the next OnRoundLoaded shows it.
            this._isNeedShowVideo = true;
            this._isBonusGameClosed = isBonusGameClosed;

            // A positive icon value at the chosen index counts as a win.
            this.IsWin = bonusMessage.icons[bonusMessage.userSelection] > 0;

            roundMessage.AllValues = bonusMessage.icons.Cast<object>().ToList();
            // Icons other than the chosen one keep their order and become "dim_win" or "dim_lose"
            // by sign.
            roundMessage.OtherValues = bonusMessage.icons.Where((t, i) => i != bonusMessage.userSelection).Select(t => t > 0 ? "dim_win" : "dim_lose").Cast<object>().ToList();

            this._totalWin = roundMessage.TotalWin = (int)bonusMessage.amount;

            SetTotalWinForm(roundMessage);

            roundMessage.Result = this.IsWin ? MinigameEngine.Infrastructure.Messaging.MessageResult.Win : MinigameEngine.Infrastructure.Messaging.MessageResult.Lose;
            yield return roundMessage;

            // When the game closes, the round index stays put. The total-win message is followed
            // by round 12 on a win or round 11 on a loss.
            if (isBonusGameClosed)
            {
                yield return new RoundMessage { Result = MinigameEngine.Infrastructure.Messaging.MessageResult.FreespinTotalWin };

                yield return new NextRoundMessage(this.IsWin ? VIDEO_WIN_INDEX : VIDEO_LOSE_INDEX, new RoundMessage());

                yield break;
            }

            // Otherwise the game moves two rounds ahead and carries the current total into the
            // next round.
            this._currentRoundIndex += ROUND_MOVE_INDEX;

            var nextRoundMessage = new RoundMessage { TotalWin = this._totalWin };

            SetTotalWinForm(nextRoundMessage);

            yield return new NextRoundMessage(this._currentRoundIndex, nextRoundMessage);
        }

        #endregion

        #region Methods

        private void SetTotalWinForm(IRoundMessage roundMessage)
        {
            var isNormal = _totalWin < MIN_WIDE_TOTAL_WIN;

            roundMessage.SetValue("totalWinForm", isNormal ? "normal" : "wide");
        }

        private void ShowVideo(bool isForse)
        {
            if (_miniGameEngine.CurrentRound.Type == MinigameEngine.Infrastructure.Enums.RoundType.Normal)
            { 
                // Replays the round just before the current one. The engine is stopped, then
                // loaded and started there.
                var prev = new NextRoundMessage(_currentRoundIndex - 1, new RoundMessage());

                _miniGameEngine.Stop();
                _miniGameEngine.LoadRound(prev);
                _miniGameEngine.Start(prev, null);
            }

            // isForse applies only to the Resurrect message; the callers here pass false.
            _miniGameEngine.ProceedMessage(new RoundMessage { Result = MinigameEngine.Infrastructure.Messaging.MessageResult.Resurrect }, isForse); 
            _miniGameEngine.ProceedMessage(CreateLastMessage(), false);
        }

        private void ClosePopup()
        {
            _miniGameEngine.ProceedMessage(CreateLastMessage(), true);
        }

        private IMessageCore CreateLastMessage()
        {
            // Calling this also sets the flag that makes the next normal OnRoundReady send its
            // start-round message.
            _isNeedStartRoundAnimation = true;

            var param = new NextRoundMessage(_currentRoundIndex, new RoundMessage { TotalWin = _totalWin, IsRemoveFromDelayRounds = true });
            param.RoundMessage.SetValue("lastMessage", true);

            return param;
        }

        #endregion
    }
}
