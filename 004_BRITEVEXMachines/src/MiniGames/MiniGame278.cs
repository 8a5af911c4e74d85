/*
 * Turns server responses for a multi-round pick bonus into engine round messages. The delegate in
 * _converter picks the conversion: the intro handler runs for the first response and then swaps
 * itself for the round handler, while a restore goes straight to the round handler. Round
 * transitions rely on a one-shot subscription to MiniGameEngine.OnRoundReady, which injects the
 * move to round 2 once round 1 is ready. GameState decides whether the reveal message is sent,
 * whether the message queue is stopped, and which InitState value is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame278 : MiniGameBase
    {
        private enum Rounds
        {
            Map = 1,
            Golden = 2,
            Gem = 3,
            Diamond = 4
        }

        /// <summary>
        /// Starts as ConvertIntroMessages; both the intro handler and CreateRestoreMessages replace
        /// it with ConvertRaundMessages.
        /// </summary>
        private Func<CommonResponse, IEnumerable<IMessageCore>> _converter;

        public MiniGame278 ()
        {
            _converter = ConvertIntroMessages;
        }

        protected override INextRoundMessage CreateRestoreMessages (CommonResponse response)
        {
            _converter = ConvertRaundMessages;

            var initMessage = GetInitMessage(response);

            // Full icons and past choices are only attached when both arrays have the same length.
            if (response.icons.Length == response.userChoices.Length)
            {
                initMessage.AllValues = response.icons.OfType<object>();
                initMessage.SelectionArgs = new SelectionEventArgs(response.userChoices);
            }
            
		    var additionalValues = response.GetAdditionalValues("RESTORE_ICONS");
            Rounds roundIndex;

            // The count of RESTORE_ICONS values picks the round to resume: 3 gives Golden, 14
            // gives Gem, and any other count, including 0, gives Diamond.
            switch (additionalValues.Count)
            {
                case 3:
                    roundIndex = Rounds.Golden;
                    break;
                case 14:
                    roundIndex = Rounds.Gem;
                    break;
                default:
                    roundIndex = Rounds.Diamond;
                    break;
            }

            // A Golden restore resumes at round 1 (Map) and subscribes the one-shot handler, which
            // later forwards to round 2.
            if (roundIndex == Rounds.Golden)
            {
                roundIndex = Rounds.Map;
                MiniGameEngine.OnRoundReady += MiniGameEngineOnRoundReady;
            }

            return new NextRoundMessage((int)roundIndex, initMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage (CommonResponse response, int localSelection)
        {
            return _converter(response);
        }

        IEnumerable<IMessageCore> ConvertIntroMessages (CommonResponse response)
        {
            // As this is an iterator, the switch to the round handler only happens once the caller
            // starts enumerating.
            _converter = ConvertRaundMessages;
            yield return new RoundMessage(MessageResult.Success)
            {
                SelectionArgs = GetSelectionArgs(response.userSelection),
                AllValues = response.icons.OfType<object>()
            };

            // Subscribed before round 1 is announced, so the handler catches that round's ready
            // event.
            MiniGameEngine.OnRoundReady += MiniGameEngineOnRoundReady;
            yield return new NextRoundMessage(1, GetInitMessage(response));
        }

        IEnumerable<IMessageCore> ConvertRaundMessages (CommonResponse response)
        {
            var failsCount = response.failsCount;
            var amount = Convert.ToInt32(response.amount);
            var levelAmount = Convert.ToInt32(response.levelAmount);

            var values = new
            {
                failsCount,
                amount,
                levelAmount,
                selectionArgs = GetSelectionArgs(response.userSelection),
                icons = response.icons.OfType<object>(),
                states = response.icons.Select(x => x > 0 ? "win" : "big_win")
            };

            // A positive levelAmount continues the game, while zero or less ends it.
            if (values.levelAmount > 0)
            {
                //  Target on CONTINUUM
                yield return new RoundMessage(MessageResult.Success)
                {
                    Picks = values.failsCount,
                    TotalWin = values.amount,
                    SelectedValue = values.levelAmount,
                    SelectionArgs = values.selectionArgs
                };

                // The reveal of all icons is skipped once the bonus is closed.
                if (GameState != BonusState.Closed)
                {
                    //  Target on Lump
                    yield return new RoundMessage(MessageResult.NotFound)
                    {
                        AllValues = values.icons,
                        OtherValues = values.states
                    };
                }
                    
                // Advances relative to the engine's current round, so a response in round 2
                // produces round 3.
                yield return new NextRoundMessage(MiniGameEngine.CurrentRoundIndex + 1, GetInitMessage(response));
            }
            else
            {
                StopCurrentRound();

                //  Target on LOSE
                yield return new RoundMessage(MessageResult.HappyEnd)
                {
                    Picks = values.failsCount,
                    SelectionArgs = values.selectionArgs,
                    AllValues = values.icons,
                    OtherValues = values.states
                };
            }
        }

        protected override void OnRoundReady (RoundReadyEventArgs e)
        {
            base.OnRoundReady(e);
            // Stops the message queue while the bonus is still running, which pauses processing
            // until later input.
            if (GameState != BonusState.Closed)
                StopMessagesQueue(false);
        }

        void MiniGameEngineOnRoundReady (object sender, RoundReadyEventArgs roundReadyEventArgs)
        {
            // Unsubscribes first so the handler runs only once per subscription.
            MiniGameEngine.OnRoundReady -= MiniGameEngineOnRoundReady;
            // On a restore the BigWin message is left out, and the game moves straight to round 2
            // with the ready round's context.
            if (GameState != BonusState.Restored)
                MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.BigWin), false);

            MiniGameEngine.ProceedMessage(new NextRoundMessage(2, roundReadyEventArgs.RoundContext), false);
        }

        protected override IRoundMessage GetFinishMessage (CommonResponse response)
        {
            IRoundMessage roundMessage = base.GetFinishMessage(response);
            // Exactly 14 icons gives "big_win"; any other count gives "win".
            roundMessage.SetValue("WinType", response.icons.Length == 14 ? "big_win" : "win");
            return roundMessage;
        }

        private IRoundMessage GetInitMessage (CommonResponse response)
        {
            var roundMessage = new RoundMessage
            {
                Picks = response.failsCount,
                TotalWin = Convert.ToInt32(response.amount),
            };
            
            // A restored game starts with its cells shown, while a fresh game uses the default
            // state.
            var initState = GameState == BonusState.Restored ? "showed" : "default";
            roundMessage.SetValue("InitState", initState);
            return roundMessage;
        }
    }
}
