/*
 * Drives a round-based bonus game that turns each server response into round messages for the
 * engine. On the round one below LastRoundIndex it also shows a custom paper message with the
 * player's name, and a greyed social avatar. LoadStartRound hooks the engine's round-loaded event.
 * The handler waits for that round, detaches itself, and fills the scene's photo placeholder.
 * ConvertResponceToMessage and GetFinishMessage compare the current round index with WinRoundIndex
 * to choose what the player sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common.Model;
using Saturation = Evtero.Graphics.RenderFilters.Saturation;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame39 : MiniGameBase
    {
        private readonly GameSession _gameSession;
        private readonly WebImageLoader _webImageLoader;

        public MiniGame39(GameSession gameSession, WebImageLoader webImageLoader)
        {
            _gameSession = gameSession;
            _webImageLoader = webImageLoader;
        }

        /// <summary>
        /// One below the engine's LastRoundIndex; e.g. a last index of 5 makes round 4 the one that
        /// gets the paper message, the avatar and a possible "win" finish type.
        /// </summary>
        private int WinRoundIndex
        {
            get { return MiniGameEngine.LastRoundIndex - 1; }
        }

        private int NextRoundIndex
        {
            get { return MiniGameEngine.CurrentRoundIndex + 1; }
        }

        /// <summary>
        /// One below the current index, written into result messages under "RoundIndex"; current 3
        /// gives 2.
        /// </summary>
        private int RoundIndex
        {
            get { return MiniGameEngine.CurrentRoundIndex - 1; }
        }

        /// <summary>
        /// First and last name joined by a space, or an empty string when the session has no social
        /// profile.
        /// </summary>
        private string UserName
        {
            get
            {
                return _gameSession.SocialNetworkProfile != null
                    ? string.Format("{0} {1}", _gameSession.SocialNetworkProfile.FirstName,
                        _gameSession.SocialNetworkProfile.LastName)
                    : "";
            }
        }

        /// <summary>
        /// Supplies the "win"/"lose" strings used for PaperType, WinType and each icon in
        /// OtherValues.
        /// </summary>
        private static string ParseWin(bool isWin)
        {
            return isWin ? "win" : "lose";
        }

        private static int ParsePaper(bool isWin)
        {
            return isWin ? 80 : 100;
        }

        protected override INextRoundMessage LoadStartRound(CommonResponse response)
        {
            InitInternal();
            return base.LoadStartRound(response);
        }

        private void InitInternal()
        {
            MiniGameEngine.OnRoundLoaded += MiniGameEngineOnOnRoundLoaded;
        }

        /// <summary>
        /// Does nothing until the win round loads. It then unsubscribes first, so the avatar is
        /// attached at most once per subscription, and passes the possibly null "photo_placeholder"
        /// object on.
        /// </summary>
        private void MiniGameEngineOnOnRoundLoaded(object sender, EventArgs eventArgs)
        {
            if (MiniGameEngine.CurrentRoundIndex == WinRoundIndex)
            {
                MiniGameEngine.OnRoundLoaded -= MiniGameEngineOnOnRoundLoaded;
                var placeholder =
                    MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>((FastString)"photo_placeholder");
                LoadAvatarFromWeb(placeholder);
            }
        }

        /// <summary>
        /// The next round is one past the number of recorded steps, and the total is the last
        /// step's amount, or 0 with no history; e.g. 2 steps ending at 150 resume at round 3 with
        /// TotalWin 150.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse response)
        {
            var nextRoundIndex = response.bonus_step_history.Count() + 1;
            var bonusMessage = response.bonus_step_history.LastOrDefault();
            var message = new RoundMessage { TotalWin = bonusMessage != null ? Convert.ToInt32(bonusMessage.amount) : 0 };
            return new NextRoundMessage(nextRoundIndex, message);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // On the win round a Custom paper message is yielded before the ordinary result.
            if (MiniGameEngine.CurrentRoundIndex == WinRoundIndex)
            {
                var paperMessage = new RoundMessage(MessageResult.Custom)
                {
                    SelectionArgs = GetSelectionArgs(response.userSelection),
                    SelectedValue = ParsePaper(response.levelAmount > 0),
                    TotalWin = Convert.ToInt32(response.amount)
                };
                paperMessage.SetValue("PaperType", ParseWin(response.levelAmount > 0));
                paperMessage.SetValue("UserName", UserName);
                yield return paperMessage;
            }
            // WinGame whenever levelAmount is positive; AllValues carries the raw icons and
            // OtherValues the same icons as "win"/"lose".
            var roundResultMessage = new RoundMessage(response.levelAmount > 0 ? MessageResult.WinGame : MessageResult.LoseGame)
            {
                SelectionArgs = GetSelectionArgs(response.userSelection),
                SelectedValue = Convert.ToInt32(response.levelAmount),
                TotalWin = Convert.ToInt32(response.amount),
                AllValues = response.icons.Cast<object>(),
                OtherValues = response.icons.Select(x => ParseWin(x > 0))
            };
            roundResultMessage.SetValue("RoundIndex", RoundIndex);
            yield return roundResultMessage;
            // GameState is read only when enumeration reaches here, so a closed game ends the
            // sequence without a next round.
            if (GameState != BonusState.Closed)
            {
                yield return new NextRoundMessage(NextRoundIndex,
                    new RoundMessage { TotalWin = Convert.ToInt32(response.amount) });
            }
        }

        protected override NextRoundMessage GetNextRoundMessageForEndPopup(int lastIndex, IRoundMessage message)
        {
            var nextRoundMessage = base.GetNextRoundMessageForEndPopup(lastIndex, message);
            nextRoundMessage.PlayFinishAnimation = false;
            return nextRoundMessage;
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            // "win" only when finishing on the win round with a positive levelAmount; finishing on
            // any other round reports "lose".
            var isWin = MiniGameEngine.CurrentRoundIndex == WinRoundIndex && response.levelAmount > 0;
            IRoundMessage msg = base.GetFinishMessage(response);
            msg.SetValue("WinType", ParseWin(isWin));
            return msg;
        }

        /// <summary>
        /// Returns without change when there is no placeholder, no profile, or no avatar URI for
        /// the placeholder's size. Otherwise it attaches a web image with a saturation filter as
        /// the placeholder's child.
        /// </summary>
        private void LoadAvatarFromWeb(SceneObject placeholder)
        {
            if (placeholder == null || _gameSession.SocialNetworkProfile == null)
            {
                return;
            }
            var avatarUri = _gameSession.SocialNetworkProfile.GetAvatarUri(placeholder.Model.Size);
            if (avatarUri != null)
            {
                var webImage = new WebImageSceneObject(placeholder.Game, _webImageLoader, true)
                {
                    Url = avatarUri,
                    Effect = new Saturation(placeholder.Game.RenderSupport)
                };
                webImage.ImageModel.Saturation = 0f; // hack to grey
                placeholder.AddChild(webImage);
            }
        }
    }
}
