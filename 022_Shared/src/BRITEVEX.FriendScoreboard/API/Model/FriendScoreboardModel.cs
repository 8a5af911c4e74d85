/*
 * Immutable result of a scoreboard query: the place range covered, the requested place, the total
 * count of people, their entries and the mode. FriendScoreboardViewModel.Update reads every field
 * except Mode.
 */
using Core.Utils;
using Facebook.Common.Contracts;
using JetBrains.Annotations;

namespace BRITEVEX.FriendScoreboard.API.Model
{
    public class FriendScoreboardModel
    {
        public readonly int StartPlace;
        public readonly int EndPlace;
        public readonly int RequestedPlace;
        public readonly int TotalPeople;
        public readonly FriendScoreModel[] People;
        public readonly FriendScoreboardMode Mode;

        public FriendScoreboardModel(int startPlace, int endPlace, int requestedPlace, int totalPeople,
            FriendScoreModel[] people, FriendScoreboardMode mode)
        {
            RequestedPlace = requestedPlace;
            People = people;
            Mode = mode;
            TotalPeople = totalPeople;
            StartPlace = startPlace;
            EndPlace = endPlace;
        }
    }
}
