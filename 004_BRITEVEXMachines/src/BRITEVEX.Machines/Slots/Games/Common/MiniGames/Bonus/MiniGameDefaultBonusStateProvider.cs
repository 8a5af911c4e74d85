/*
 * Maps a bonus response to a start state and a click state by combining a CLOSED bonus-state check
 * with two injected predicates. A closed bonus gives no start state, but a click on it finishes
 * the game. Otherwise the restore predicate is checked before the start predicate, so a response
 * that matches both counts as a restore. A click continues only when neither predicate matches.
 */
using BRITEVEX.GameNRE.Model;
using SM.MinigameCore.Contracts;
using SM.MinigameCore.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus
{
    public class MiniGameDefaultBonusStateProvider
    {
        private readonly IMiniGameStatePredicate<CommonResponse> _startPredicate;
        private readonly IMiniGameStatePredicate<CommonResponse> _restorePredicate;

        public MiniGameDefaultBonusStateProvider(
            IMiniGameStatePredicate<CommonResponse> startPredicate,
            IMiniGameStatePredicate<CommonResponse> restorePredicate)
        {
            _startPredicate = startPredicate;
            _restorePredicate = restorePredicate;
        }

        public MiniGameStartState GetStartState(CommonResponse response)
        {
            var startState = MiniGameStartState.None;

            if (response.bonusState == "CLOSED")
            {
                return startState;
            }

            // Restore takes priority over NewGame, and a response that matches neither predicate
            // leaves the state as None.
            if (_restorePredicate.Evaluate(response))
            {
                startState = MiniGameStartState.Restore;
            }
            else if (_startPredicate.Evaluate(response))
            {
                startState = MiniGameStartState.NewGame;
            }

            return startState;
        }

        public MiniGameClickState GetClickState(CommonResponse response)
        {
            var clickState = MiniGameClickState.None;
            if (response.bonusState == "CLOSED")
            {
                clickState = MiniGameClickState.FinishGame;
            }
            else if (!_restorePredicate.Evaluate(response)
                     && !_startPredicate.Evaluate(response))
            {
                clickState = MiniGameClickState.Continue;
            }

            return clickState;
        }
    }
}
