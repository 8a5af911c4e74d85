/*
 * Shows a club message as a tooltip on the message view, or skips it. Execute stores the view and
 * the message in fields and asks SlotoClubSettings whether the message should be shown. If so, it
 * dispatches on the message type to one Show method of the view; if not, it calls SkipMessage.
 * Each Show method takes its numbers from the current message's reward and from the session's club
 * model repository, which is read when the method runs.
 */
using XLog;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.UI;

namespace BRITEVEX.Shared.SlotoClub.Command
{
    public class ShowSlotoClubTooltipCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ShowSlotoClubTooltipCommand");

        private readonly GameSession _gameSession;
        /// <summary>
        /// View and message from the latest Execute call. The Show methods read these fields, so
        /// they hold meaningful values only after Execute has set them.
        /// </summary>
        private SlotoClubMessageView _messageView;
        private ISlotoClubMessage _message;
        private readonly SlotoClubSettings _slotoClubSettings;

        public ShowSlotoClubTooltipCommand(GameSession gameSession, SlotoClubSettings slotoClubSettings)
        {
            _gameSession = gameSession;
            _slotoClubSettings = slotoClubSettings;
        }

        /// <summary>
        /// The settings decide first; a message they reject is skipped without the view's
        /// MessageType being changed.
        /// </summary>
        public void Execute(SlotoClubMessageView messageView, ISlotoClubMessage message)
        {
            _message = message;
            _messageView = messageView;
            if (_slotoClubSettings.IsNeedShowMessage(message))
            {
                ShowMessageByType(message.Type);
                return;
            }

            messageView.SkipMessage();
        }

        /// <summary>
        /// MessageType is assigned before the switch for every type. A type that matches no case
        /// gets its MessageType set, but the view receives no Show call and no SkipMessage.
        /// </summary>
        private void ShowMessageByType(SlotoClubMessageType messageType)
        {
            _messageView.MessageType = messageType;
            switch (messageType)
            {
                case SlotoClubMessageType.GainedClubPoints:
                    ShowGainedClubPointsMessage();
                    break;
                case SlotoClubMessageType.GoalClubPoints:
                    ShowGoalClubPointsMessage();
                    break;
                case SlotoClubMessageType.EarnedCoins:
                    ShowEarnedCoinsMessage();
                    break;
                case SlotoClubMessageType.GainedClubPointsWithGoal:
                    ShowGainedClubPointsWithGoalMessage();
                    break;
                case SlotoClubMessageType.GainedClubPointsWithEarnedCoins:
                    ShowGainedClubPointsWithEarnedCoinsMessage();
                    break;
                case SlotoClubMessageType.GainedRaffleClubPoints:
                    ShowGainedRaffleClubPointsOnLevelUpMessage();
                    break;
                case SlotoClubMessageType.GainedClubPointsForSpins:
                    ShowGainedClubPointsForSpin();
                    break;
            }
        }

        /// <summary>
        /// The spin tooltip pairs the reward's club points with the repository's reward spin count.
        /// </summary>
        private void ShowGainedClubPointsForSpin()
        {
            Log.Info("Show Sloto Club Spin message");
            _messageView.ShowSpinsTooltip(CurrentMessageFirstReward.clubPoints, ClubModel.RewardSpinsCount);
        }

        /// <summary>
        /// Resolved through the session on each access.
        /// </summary>
        private ISlotoClubModelRepository ClubModel => _gameSession.SlotoClubModelRepository;

        private void ShowGoalClubPointsMessage()
        {
            Log.Info("Show Sloto Club Goal message");
            _messageView.ShowGoalClubPointsMessage(ClubModel.GoalValue, ClubModel.TotalDaysInClub);
        }

        private void ShowGainedClubPointsMessage()
        {
            Log.Info("Show Sloto Club Gain message");
            _messageView.ShowGainedClubPointsMessage(CurrentMessageFirstReward.clubPoints, CurrentMessageFirstReward.rewardType);
        }

        private void ShowEarnedCoinsMessage()
        {
            Log.Info("Show Sloto Club earned coins message");
            _messageView.ShowEarnedCoinsMessage(ClubModel.EarnedCoinsInBonusMode, ClubModel.DaysInBonusMode);
        }

        private void ShowGainedClubPointsWithGoalMessage()
        {
            Log.Info("Show Sloto Club Gain with Goal message");
            _messageView.ShowGainClubPointsWithGoalMessage(CurrentMessageFirstReward.clubPoints, CurrentMessageFirstReward.rewardType, ClubModel.GoalValue, ClubModel.TotalDaysInClub);
        }

        private void ShowGainedClubPointsWithEarnedCoinsMessage()
        {
            Log.Info("Show Sloto Club Gain with Coins message");
            _messageView.ShowGainClubPointsWithCoinsMessage(CurrentMessageFirstReward.clubPoints, CurrentMessageFirstReward.rewardType, ClubModel.EarnedCoinsInBonusMode, ClubModel.DaysInBonusMode);
        }

        /// <summary>
        /// The level number is read from the message's additional data, not from its reward.
        /// </summary>
        private void ShowGainedRaffleClubPointsOnLevelUpMessage()
        {
            Log.Info("Show Gain Raffle Sloto Club on leveling up message");
            var levelNumber = _message.Data.additionalData.userLevel;
            _messageView.ShowGainedRaffleClubPointsOnLevelUpMessage(CurrentMessageFirstReward.clubPoints, levelNumber);
        }

        /// <summary>
        /// Returns a new empty Reward when the message has no data, so clubPoints and rewardType
        /// then take that Reward's default values.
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
