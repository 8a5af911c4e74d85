/*
 * Turns a FriendScoreboardModel into an array of row view models padded to a minimum length, and
 * keeps a map from each person's place to their row index. Update replaces the rows on every call.
 * The first call after construction or Reset marks every place as new; later calls mark only the
 * places missing from the previous map. Reset returns the object to its empty state, so the next
 * Update again treats all places as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Utils;
using Facebook.Common.Contracts;
using Facebook.Common.Model;
using JetBrains.Annotations;
using Linq.Extras;
using SYDENOR.Common.UI.Models;
using BRITEVEX.Events.API.Model;
using BRITEVEX.Friends.API.Model;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.FriendScoreboard.API.Model
{
    public class FriendScoreboardViewModel
    {
        /// <summary>
        /// False until the first Update and again after Reset; it decides whether NewPlaces holds
        /// all places or only the added ones.
        /// </summary>
        public bool HasPrevious;

        /// <summary>
        /// Minimum row count; when there are fewer people, placeholder rows fill the start of the
        /// array.
        /// </summary>
        public int PadTo;

        public ScoreboardEntryViewModelBase[] ViewModels = Array<ScoreboardEntryViewModelBase>.Empty;
        /// <summary>
        /// Maps a person's place to that person's index in ViewModels.
        /// </summary>
        public Dictionary<int, int> AllPlaces = NoPlaces;
        public Dictionary<int, int> NewPlaces = NoPlaces;
        public int StartPlace;
        public int EndPlace;
        public int RequestedPlace;
        public int TotalPeople;
        private readonly Random _friendsRandom = new Random();

        public FriendScoreboardViewModel()
        {
        }

        public FriendScoreboardViewModel Update(FriendScoreboardModel model)
        {
            StartPlace = model.StartPlace;
            EndPlace = model.EndPlace;
            RequestedPlace = model.RequestedPlace;
            TotalPeople = model.TotalPeople;

            // Because the friend array passed here is empty, every padding slot gets a
            // placeholder.
            var padding = GetPadding(model.People.Length, PadTo, Array<FriendUserModel>.Empty);
            var viewModels = GetViewModels(model, padding, out var places);

            if (!HasPrevious)
            {
                ViewModels = viewModels;
                AllPlaces = places;
                NewPlaces = places;
                HasPrevious = true;
            }
            else
            {
                var oldAllPlaces = AllPlaces;

                // Keeps only the places absent from the previous update. For example, old places
                // 1, 2, 3 and new places 2, 3, 4 leave just place 4 and its row index.
                var newPlaces = places.ExceptBy(oldAllPlaces, pair => pair.Key)
                    .ToDictionary(pair => pair.Key, pair => pair.Value);

                ViewModels = viewModels;
                AllPlaces = places;
                NewPlaces = newPlaces;
            }

            return this;
        }

        public void Reset()
        {
            ViewModels = Array<ScoreboardEntryViewModelBase>.Empty;
            AllPlaces = NoPlaces;
            NewPlaces = NoPlaces;

            HasPrevious = false;
        }

        /// <summary>
        /// Shared empty map used as the initial and reset value; this class never adds to it.
        /// </summary>
        private static readonly Dictionary<int, int> NoPlaces = new Dictionary<int, int>();

        private ScoreboardEntryViewModelBase[] GetViewModels(
            FriendScoreboardModel model,
            ScoreboardEntryViewModelBase[] padding,
            out Dictionary<int, int> places)
        {
            // Each person becomes a LeaderScoreViewModel whose Score is that person's Level.
            var other = model.People
                .Select<FriendScoreModel, FriendScoreViewModel>(friend => new LeaderScoreViewModel(friend.UserModel, friend.Place, friend.Level))
                .ToArray();

            places = new Dictionary<int, int>();
            var paddingCount = padding.Length;
            for (var i = 0; i < other.Length; i++)
            {
                var otherModel = other[i];
                // Row indexes are offset by the padding: with PadTo 5 and 3 people, 2 placeholders
                // come first, so the first person's place maps to index 2. Dictionary.Add throws
                // if two people share a place.
                places.Add(otherModel.Place, paddingCount + i);
            }

            return padding.Concat(other).ToArray();
        }

        private ScoreboardEntryViewModelBase[] GetPadding(int initialCount, int padTo, FriendUserModel[] inviteableFriends)
        {
            // No padding is added once the count reaches PadTo, which includes the default PadTo
            // of 0.
            if (initialCount >= padTo)
                return Array<ScoreboardEntryViewModelBase>.Empty;
            var countToPad = padTo - initialCount;

            int countInviteableFriends;
            if (inviteableFriends.Length == 1)
            {
                countInviteableFriends = countToPad;
            }
            else
            {
                // The placeholder count is reduced by the number of inviteable friends unless
                // exactly one is given; with none, every slot is filled.
                countInviteableFriends = Math.Max(countToPad - inviteableFriends.Length, 0);
            }

            var padding = new ScoreboardEntryViewModelBase[countToPad];

            for (var i = 0; i < countInviteableFriends; i++)
            {
                padding[i] = new AnonymousPlaceholderViewModel();
            }

            return padding;
        }
    }

    /// <summary>
    /// Base for rows that belong to a ranked person; it adds the place.
    /// </summary>
    public abstract class FriendScoreViewModel : ScoreboardEntryViewModelBase
    {
        public readonly int Place;

        protected FriendScoreViewModel(FriendUserModel userModel, int place) : base(userModel)
        {
            Place = place;
        }
    }

    /// <summary>
    /// Ranked row that also carries a score value.
    /// </summary>
    public class LeaderScoreViewModel : FriendScoreViewModel
    {
        public readonly int Score;

        public LeaderScoreViewModel(FriendUserModel userModel, int place, int score) : base(userModel, place)
        {
            Score = score;
        }
    }
}
