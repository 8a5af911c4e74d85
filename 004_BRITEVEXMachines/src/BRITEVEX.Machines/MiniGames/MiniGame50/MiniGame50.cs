using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MinigameEngine.Core.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame50 : MiniGameBase
    {
        public const string LAST_MESSAGE = "lastMessage";

        private bool _isLobby = true;
        private ISubGame50 _subGame;

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // во время восстановления конкурса мы должны создать подигру,
            // - чтобы проиграть мелодию для лобби в Ричис и Фонси
            // - проиграть выбранное значения перед финиш попапом
            return CreateSubGame(bonusMessage, true);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            // перворначально создаем подигру 
            if (_isLobby)
            {
                yield return CreateSubGame(bonusMessage, false);
            }

            var selectedMessage = GetRoundMessage(
                (int)bonusMessage.totalWin,
                0, 
                0,
                bonusMessage.userSelection);

            // передаем выбранное значение, если собгра нашла проигрышь то заверщаем игру за раунд
            // подигра осталась последняя то так же продаем информацию для проигрования эффектов или востановления
            foreach (var message in _subGame.ConvertResponceToMessage(bonusMessage, selectedMessage, GameState == BonusState.Closed))
            {
                yield return message;
            }
        }

        private INextRoundMessage CreateSubGame(CommonResponse bonusMessage, bool isRestored)
        {
            _isLobby = false;
            IRoundMessage initMessage = new RoundMessage();

            var isSingleValue = bonusMessage.values.Length == 1;
            if (isSingleValue)
            {
                _subGame = new RichieGame(MiniGameEngine, bonusMessage, initMessage);
            }
            else
            {
                _subGame = new FonzieGame(MiniGameEngine, bonusMessage, initMessage);
            }

            if (isRestored && _subGame.RestoreMessage != null)
            {
                // если идет восстановление, то мы должны не проиграть всю историю а только ту ее часть,
                // которая привелда к автопоиску, либо к закрытию конкурса
                RestoreMessages.Add(_subGame.RestoreMessage);
            }

            return new NextRoundMessage(_subGame.RoundIndex, initMessage);
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // кнопку скип мы не должны отправлять на бэк при закрытом состоянии игры, 
            // но закрывать видео вне зависимости состояния
            if (_isLobby || (_subGame != null && _subGame.CanSentUserSelection(e)))
            {
                base.OnUserSelection(sender, e);
            }
        }

        /// <summary>
        ///  в какой то подигре мы добавляем лиший ход, чтобы корректно проиграть
        ///  анимацию, но это приводит к вызову того события, что раунд закончился
        ///  мы из эепозитов будем добавлять в очередь ход вида RoundComplited
        ///  поэтому игру нужно локально остановить
        /// </summary>
        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            if (_subGame != null)
            {
                _subGame.OnRoundLoaded();
            }
        }

        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            if (GameState == BonusState.Closed)
            {
                var lastValue = e.RoundContext.GetPropertyValue(LAST_MESSAGE);
                if (lastValue != null)
                {
                    _canShowEndPopup = true;
                }
            }

            _subGame?.OnRoundReady(e);
        }

        protected override NextRoundMessage GetNextRoundMessageForEndPopup(int lastIndex, IRoundMessage message)
        {
            message.SetValue("State", _subGame.IsWin ? "win" : "lose");
            return new NextRoundMessage(_subGame.FinishPopupIndex, message);
        }

        private bool _canShowEndPopup;

        protected override async Task ShowEndPopupIfNeccessary(bool isLastRound, bool isLastMessage)
        {
            if (_canShowEndPopup)
            {
                await ShowEndPopup();
            }
        }
    }
}
