/*
 * Routes a club message either to the in-game notification queue or to the regular club tooltip.
 * Execute checks the ClubPointsNotifications feature and compares the message's reward type
 * against a fixed list. On a match it builds an InGameNotificationModel whose SlotoClub data holds
 * title and description texts, chosen by message type, plus the club's progress values. It then
 * awaits AddToQueueAndWait and afterwards tells the message view to skip the message. Any other
 * message goes to ShowSlotoClubTooltipCommand, obtained from the command factory on each call.
 */
using System.Globalization;
using System.Linq;
using XLog;
using Evtero.Ext;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.UI;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;

namespace BRITEVEX.Shared.SlotoClub.Command
{
    using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;
    public class ShowSlotoClubNotificationCommandDecorator
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ShowSlotoClubNotificationCommandDecorator");

        /// <summary>
        /// Reward types that are sent as in-game notifications. Matching uses exact, case-sensitive
        /// string equality, so "TOP_WIN" qualifies, while "top_win" or a null type does not.
        /// </summary>
        private static readonly string[] NotificationTypeMessagesList =
        {
            "TOP_WIN",
            "JACKPOT_WIN",
            "JACKPOT_STAGE",
            "SPIN_BETS_ACCUMULATION"
        };

        private readonly GameSession _gameSession;
        /// <summary>
        /// Message being converted. Execute sets it and the builder methods below read it, so it
        /// has to be set before CreateNotificationModel runs.
        /// </summary>
        private ISlotoClubMessage _message;
        private readonly CommandFactory _commandFactory;
        private readonly IInGameNotificationsRepositoryProducer _notificationsRepositoryProducer;

        public ShowSlotoClubNotificationCommandDecorator(GameSession gameSession,
            CommandFactory commandFactory, IInGameNotificationsRepositoryProducer notificationsRepositoryProducer)
        {
            _gameSession = gameSession;
            _commandFactory = commandFactory;
            _notificationsRepositoryProducer = notificationsRepositoryProducer;
        }

        /// <summary>
        /// On the notification path, Data and RewardData are non-null, because a listed reward type
        /// was read from them. SkipMessage is called only after AddToQueueAndWait completes.
        /// </summary>
        public async void Execute(SlotoClubMessageView messageView, ISlotoClubMessage message)
        {
            if (_gameSession.IsFeatureEnabled(GameFeature.ClubPointsNotifications) &&
                NotificationTypeMessagesList.Contains(message.Data?.RewardData?.rewardType))
            {
                _message = message;
                await _notificationsRepositoryProducer.AddToQueueAndWait(CreateNotificationModel());
                messageView.SkipMessage();
                return;
            }
            _commandFactory.Get<ShowSlotoClubTooltipCommand>().Execute(messageView, message);
        }

        private InGameNotificationModel CreateNotificationModel()
        {
            var model = new InGameNotificationModel { Type = InGameNotificationType.SlotoClub };
            model.SetAdditionalData(PrepareAdditionalData());

            return model;
        }

        private InGameNotificationSlotoClubData PrepareAdditionalData()
        {
            var data = new InGameNotificationSlotoClubData();
            // Text is filled only for the gained points, earned coins and points-for-spins types;
            // for any other type, TitleText and DescriptionText stay as the new data object holds
            // them.
            switch (_message.Type)
            {
                case SlotoClubMessageType.GainedClubPoints:
                case SlotoClubMessageType.GainedClubPointsWithGoal:
                case SlotoClubMessageType.GainedClubPointsWithEarnedCoins:
                    PrepareGainedClubPointsMessage(data);
                    break;
                case SlotoClubMessageType.EarnedCoins:
                    PrepareEarnedCoinsMessage(data);
                    break;
                case SlotoClubMessageType.GainedClubPointsForSpins:
                    PrepareGainedClubPointsForSpin(data);
                    break;
            }

            // The progress values are copied for every message type and truncated to int, so
            // 1,249.9 points becomes 1,249.
            data.PrevPointsAmount = (int) ClubModel.PrevClubPointValue; 
            data.CurrentPointsAmount = (int) ClubModel.ClubPointValue;
            data.TotalPointsAmount = (int) ClubModel.Threshold;
            data.IsBonusMode = ClubModel.IsBonusMode;

            return data;
        }

        private ISlotoClubModelRepository ClubModel => _gameSession.SlotoClubModelRepository;

        private void PrepareGainedClubPointsForSpin(InGameNotificationSlotoClubData data)
        {
            Log.Info("Prepare Sloto Club Spin message");
            data.TitleText = string.Format(TextResources.AppResources.SlotoClubTooltipPointsText, CurrentMessageFirstReward.clubPoints.ToCommaSeparatedString());
            data.DescriptionText = string.Format(TextResources.AppResources.SlotoClubSpinTooltipText, ClubModel.RewardSpinsCount);
        }

        private void PrepareGainedClubPointsMessage(InGameNotificationSlotoClubData data)
        {
            Log.Info("Prepare Sloto Club Gain message");
            data.TitleText = string.Format(TextResources.AppResources.SlotoClubTooltipPointsText, CurrentMessageFirstReward.clubPoints.ToCommaSeparatedString());
            // The reward type is upper-cased before the settings lookup, so the description is
            // found whatever case the type arrived in; when the settings have no entry,
            // DescriptionText is not set.
            string rewardType = CurrentMessageFirstReward.rewardType.ToUpper();
            if (SlotoClubSettings.SlotoClubMessagesText.ContainsKey(rewardType))
            {
                data.DescriptionText = SlotoClubSettings.SlotoClubMessagesText[rewardType];
            }
        }

        private void PrepareEarnedCoinsMessage(InGameNotificationSlotoClubData data)
        {
            Log.Info("Prepare Sloto Club earned coins message");
            // Earned coins are formatted with grouping and no decimals in the invariant culture,
            // so 1234567.8 becomes "1,234,568".
            data.TitleText = string.Format(TextResources.AppResources.SlotoClubTooltipCollectCoinsText, ClubModel.EarnedCoinsInBonusMode.ToString("#,0.", CultureInfo.InvariantCulture));
            data.DescriptionText = string.Format(TextResources.AppResources.SlotoClubTooltipCollectDaysText, ClubModel.DaysInBonusMode);
        }

        /// <summary>
        /// Reward of the current message, or a new empty Reward when the message has no data.
        /// </summary>
        private Reward CurrentMessageFirstReward
        {
            get
            {
                var progressMessage = _message.Data;
                return progressMessage == null ? new Reward() : progressMessage.RewardData;
            }
        }
    }
}
