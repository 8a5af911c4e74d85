/*
 * Holds one friend's scoreboard entry: user, place, level, top win, machine and balance. The
 * constructor is private, so instances come from CreateLeadersModel. That factory fills only user,
 * place and level, sets top win and balance to 0, and leaves machine null.
 */
using Facebook.Common.Model;
using JetBrains.Annotations;
using BRITEVEX.Events.Contracts.Scoreboard;
using BRITEVEX.Friends.API.Model;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.FriendScoreboard.API.Model
{
    public class FriendScoreModel
    {
        public readonly FriendUserModel UserModel;
        public readonly int Place;
        public readonly int Level;
        public readonly double TopWin;
        public readonly GameModel Machine;
        public readonly double Balance;

        private FriendScoreModel(
            [NotNull] FriendUserModel userModel,
            int place,
            int level,
            double topWin,
            GameModel machine,
            double balance)
        {
            UserModel = userModel;
            Place = place;
            Level = level;
            TopWin = topWin;
            Machine = machine;
            Balance = balance;
        }

        /// <summary>
        /// Builds an entry for the leaders view; readers must treat TopWin, Machine and Balance as
        /// unset.
        /// </summary>
        public static FriendScoreModel CreateLeadersModel(
            [NotNull] FriendUserModel userModel,
            int place,
            int level)
        {
            return new FriendScoreModel(userModel, place, level, 0, null, 0);
        }
    }
}
