/*
 * Runs the bonus variant of game 256 on top of the mini-game engine. The start message carries the
 * response's values. Each server response is turned into three messages in a fixed order, and the
 * finish message records whether the player hit the jackpot. The win flag is set while converting
 * a response and read later when the finish message is built, so conversion has to happen before
 * SetFinishMessage. In the first round it moves the engine on to round 1 once the round is ready,
 * and wires the skip button to switch scene states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using IMiniGame = MinigameEngine.Infrastructure.Interface.IMiniGame;

namespace BRITEVEX.Machines.MiniGames
{
    internal class BonusMiniGame256 : ISubGame256
    {
        private readonly IMiniGame _miniGameEngine;
        /// <summary>
        /// Set by ConvertResponceToMessage and read by SetFinishMessage; it stays false until a
        /// response has been converted.
        /// </summary>
        private bool _isWin;

        public BonusMiniGame256(IMiniGame engine, CommonResponse response)
        {
            _miniGameEngine = engine;
            StartMessage = new NextRoundMessage(0,
                new RoundMessage {AllValues = response.values.OfType<object>()});
        }

        #region ISubGame256 members

        public INextRoundMessage StartMessage { get; private set; }

        public IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, IRoundMessage message)
        {
            // The largest icon value counts as the jackpot, so icons {10, 50, 20} give 50; LINQ
            // Max throws if icons is empty.
            int jackpotValue = response.icons.Max();
            // The result is a win when the amount, converted to int, equals that maximum: with the
            // icons above, an amount of 50 wins and 20 does not.
            _isWin = Convert.ToInt32(response.amount) == jackpotValue;
            message.Result = _isWin ? MessageResult.JackPotWin : MessageResult.BonusRoundResult;
            // The order is icons first, then the caller's message with its result set, then a
            // per-icon win/lose list where every icon equal to the maximum is marked win, so ties
            // mark several.
            yield return new RoundMessage(MessageResult.MiniGameMessage)
            {
                AllValues = response.icons.OfType<object>()
            };
            yield return message;
            yield return new RoundMessage(BaseMessage.SubgameMiniMessage)
            {
                AllValues = response.icons.Select(x => x == jackpotValue ? "win" : "lose")
            };
        }

        public void SetFinishMessage(IRoundMessage message)
        {
            message.SetValue("WinType", _isWin ? "win" : "lose");
        }
        #endregion

        public void OnUserSelection(object sender, SelectionEventArgs e)
        {
        }

        public void OnRoundReady(RoundReadyEventArgs e)
        {
            // Only the first round hands control on, by pushing round 1 with an empty round
            // message.
            if (_miniGameEngine.CurrentRoundIndex == 0)
            {
                _miniGameEngine.ProceedMessage(new NextRoundMessage(1, new RoundMessage()), false);
            }            
        }

        public void OnRoundLoaded(object sender, EventArgs e)
        {
            if (_miniGameEngine.CurrentRoundIndex == 0)
            {
                var skipButton = _miniGameEngine.CurrentRound.Scene.FindById<AbstractButton>("skip");
                var roundSceneObject = _miniGameEngine.CurrentRound.Scene.FindById<SceneObject>("round");
                var speachSceneObject= _miniGameEngine.CurrentRound.Scene.FindById<SceneObject>("speech");

                // Clicking skip posts "game" to the round object's state machine and "empty" to
                // the speech object's.
                skipButton.Clicked += () =>
                {
                    roundSceneObject.StateMachine.PostEvent(new ParamEvent<FastString>("game"));
                    speachSceneObject.StateMachine.PostEvent(new ParamEvent<FastString>("empty"));
                };
            }
        }
    }
}
