/*
 * Chooses between the bonus and scatter variants of game 256 from the start response and forwards
 * the engine's lifecycle hooks to the chosen one. LoadStartRound has to run before the other
 * overrides, because it creates the sub-game they delegate to. Response conversion builds a round
 * message from the total win and user selection, and the sub-game then expands it into the
 * messages to play. The finish message is built the same way: the base class creates it and the
 * sub-game completes it. Validation never rejects a response, but it may fail the result source
 * when the last selected icon is zero.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame256 : MiniGameBase
    {
        private ISubGame256 _subGame;
        /// <summary>
        /// Records which variant was picked; it decides the subgame type reported in the result.
        /// </summary>
        private bool _isBonusGame;

        #region MiniGameBase members

        protected override INextRoundMessage LoadStartRound(CommonResponse response)
        {
            SetGameState(response);
            // Exactly five values select the bonus variant; any other count, such as 16, selects
            // the scatter variant.
            if (response.values.Length == 5)
            {
                _isBonusGame = true;
                _subGame = new BonusMiniGame256(MiniGameEngine, response);
            }
            else
            {
                _isBonusGame = false;
                _subGame = new ScatterMiniGame256(MiniGameEngine, response);
            }

            // The same start message is loaded into the engine and also returned to the base
            // class.
            MiniGameEngine.LoadRound(_subGame.StartMessage);
            return _subGame.StartMessage;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Only selections made in normal rounds reach the sub-game, while the base handling
            // runs in every case.
            if (MiniGameEngine.CurrentRound.Type == RoundType.Normal)
            {
                _subGame.OnUserSelection(sender, e);
            }
            base.OnUserSelection(sender, e);
        }

        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            _subGame.OnRoundReady(e);
        }

        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            _subGame.OnRoundLoaded(sender, e);
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // No restore messages are produced here; the scatter variant rebuilds its restore
            // state from the step history in its own constructor.
            return null;
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            // The total win is cast to int before building the round message that the sub-game
            // then fills in.
            var rm = GetRoundMessage((int)bonusMessage.totalWin, 0, 0, bonusMessage.userSelection);
            return _subGame.ConvertResponceToMessage(bonusMessage, rm);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var roundMessage = base.GetFinishMessage(response);
            _subGame.SetFinishMessage(roundMessage);
            return roundMessage;
        }

        protected override MiniGameResult CreateMiniGameResult(bool isShare)
        {
            // if it's single game - it has subgame type "bonus", if it's meta game - "normal"
            return new MiniGameResult(isShare, _isBonusGame ? 0 : 1, null, false);
        }

        protected override bool ValidateResponse(CommonResponse response, int localSelection, out string errorMessage)
        {
            return IsValidLastSelectedValue(response, out errorMessage);
        }

        protected override bool ValidateStartGameResponse(CommonResponse response, int selection, out string errorMessage)
        {
            return IsValidLastSelectedValue(response, out errorMessage);
        }

        #endregion


        private bool IsValidLastSelectedValue(CommonResponse response, out string errorMessage)
        {
            // The check runs for the scatter variant, or when values exist and their count is not
            // five.
            if (_subGame is ScatterMiniGame256 || (response.values != null && response.values.Length != 5))
            {
                // The last step in the history is checked when there is one; otherwise the
                // response itself is checked.
                var bonus = response.bonus_step_history != null && response.bonus_step_history.Any()
                    ? response.bonus_step_history.Last()
                    : response;

                // A first icon of zero fails the pending result with an exception, yet validation
                // still returns true with no error message.
                if (bonus.icons != null && bonus.icons[0] == 0)
                {
                    _resultSource.SetException(new UnexpectedMiniGameResponseException(GameId, 
                        "game256(RainBow): we get from server last selected value = 0", response));
                }
            }
            errorMessage = null;
            return true;
        }
    }
}
