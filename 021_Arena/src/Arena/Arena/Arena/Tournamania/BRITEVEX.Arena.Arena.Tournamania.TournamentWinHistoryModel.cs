/*
 * Holds one past tournament win for display and exposes two events that internal code raises
 * through the Fire methods.
 */
using System;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameIconViewModel = BRITEVEX.Shared.Common.Model.GameIconViewModel;

namespace BRITEVEX.Arena.Arena.Tournamania
{
    public class TournamentWinHistoryModel
    {
        public event Action ShareClicked;
        public event Action SharedClickedCallback;

        public string Name;
        public double Prize;
        public int Rank;
        public DateTime Date;
        public int TotalPlayers;
        public GameIconViewModel GameIconView;

        public TournamentWinHistoryModel()
        {
        }

        internal void FireShareClicked()
        {
            // Copying the delegate to a local before the null check avoids invoking a handler list
            // that another thread emptied in between.
            var evnt = ShareClicked;
            if (evnt != null)
            {
                evnt();
            }
        }

        internal void FireShareClickedCallback()
        {
            var evnt = SharedClickedCallback;
            if (evnt != null)
            {
                evnt();
            }
        }
    }
}
