/*
 * Friend scoreboard view for the bottom panel that also carries the bonus, boosters, white wedges
 * and sharing promotion contracts. It hosts a scoreboard node, toggles a placeholder whose states
 * it reports, and shows the friends button, errors and messages.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Scoreboard
{
    using System;
    using System.Threading.Tasks;

    using Evtero;
    using Evtero.Components;
    using Evtero.Scene.V3;

    using BRITEVEX.Arena.Panels.Promotion.Bottom;
    using BRITEVEX.Arena.Panels.UI;

    public interface IFriendScoreboardView :
        IBottomPanelPromotionsBehavior,
        IBoostersPromotionView,
        IWhiteWedgesPromotionView,
        IBonusPromotionView,
        IBottomPanelPromotionSharingView
    {
        /// <summary>
        /// Carries two ScoreboardPlaceholderState values, which include the transitional Hiding and
        /// Showing states.
        /// </summary>
        event Action<ScoreboardPlaceholderState, ScoreboardPlaceholderState> PlaceholderStateChanged;

        void SetScoreboard(AbstractNode node);

        /// <summary>
        /// The caller passes a ComponentRemoveMode, so it chooses how the node is removed.
        /// </summary>
        void RemoveScoreboard(AbstractNode node, ComponentRemoveMode mode);

        bool FriendsButtonEnabled { get; set; }

        IBottomPanelPromotionsBehavior ScoreboardBehavior { get; set; }

        /// <summary>
        /// Returns a task, so callers can await the placeholder change before continuing.
        /// </summary>
        Task TogglePlaceholder();

        Game GetGame { get; }

        ScoreboardPlaceholderState BottomPlaceholderState { get; }

        void ShowFriendScoreboardButtonPlayWithYourFriends();

        void ScoreboardButtonShowError();

        Task ShowFriendScoreboardSpinMore();

        void ShowCloseMessage();
    }
}
