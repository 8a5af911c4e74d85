/*
 * Base scoreboard row that holds the user and exposes click, long-tap, additional-click and
 * additional-long-tap events. The Do methods raise these events for the view.
 */
using System;
using SYDENOR.Common.UI.Models;
using BRITEVEX.Friends.API.Model;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.FriendScoreboard.API.Model
{
    public class ScoreboardEntryViewModelBase
    {
        public readonly FriendUserModel UserModel;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check and works
        /// with no subscribers.
        /// </summary>
        public event Action<ScoreboardEntryViewModelBase> Clicked = delegate { };
        public event Action<ScoreboardEntryViewModelBase> LongTapped = delegate { };
        public event Action<ScoreboardEntryViewModelBase> AdditionalClicked = delegate { };
        public event Action<ScoreboardEntryViewModelBase> AdditionalLongTapped = delegate { };

        public ScoreboardEntryViewModelBase(FriendUserModel userModel)
        {
            UserModel = userModel;
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread, in subscription order.
        /// </summary>
        public void DoClick()
        {
            Clicked(this);
        }

        public void DoLongTap()
        {
            LongTapped(this);
        }

        public void DoAdditionalClick()
        {
            AdditionalClicked(this);
        }

        public void DoAdditionalLongTap()
        {
            AdditionalLongTapped(this);
        }
    }
}
