/*
 * Turns a ranked high-score array into a leaderboard page of up to 21 entries around the requested
 * place. Each entry gets a FriendUserModel with an avatar URL and an is-me flag taken from the
 * game session. The page is then ordered from the highest place number to the lowest.
 */
using System;
using Evtero;
using Evtero.Utils;
using SYDENOR.Common.Model;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.FriendScoreboard.API.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Social.Avatar;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Shared.FriendScoreboard
{
    public class FriendScoreboardModelBuilder
    {
        private readonly GameSession _gameSession;
        private readonly ISocialUserAvatarProvider _userAvatarProvider;
        private readonly ISocialNetworkProfileProvider _profileProvider;
        /// <summary>
        /// Window size: ten places above the requested one, the place itself and ten below.
        /// </summary>
        private const int MaxLeaderboardUsers = 21;

        public FriendScoreboardModelBuilder(GameSession gameSession, ISocialUserAvatarProvider userAvatarProvider, ISocialNetworkProfileProvider profileProvider)
        {
            _gameSession = gameSession;
            _userAvatarProvider = userAvatarProvider;
            _profileProvider = profileProvider;
        }

        public FriendScoreboardModel GetLeadersScoreboardInfo(UserInfoDto[] highScoreUsers, int requestedPlace)
        {
            // Place 0 is treated as place 1.
            if(requestedPlace == 0)
                requestedPlace = 1;

            // For place 50 of 100 users, first = 39 and last = 59, which gives places 40 to 60.
            // For place 1, first = 0 and last = 20, so the window still spans 21. For place 100,
            // first = 89 and last is clamped to 99, so only 11 entries remain.
            var firstIndex = MathHelper.Clamp(requestedPlace - 1 - 10, 0, highScoreUsers.Length - 1);
            var lastIndex = MathHelper.Clamp(firstIndex + MaxLeaderboardUsers - 1, 0, highScoreUsers.Length - 1);

            var userModels = new FriendScoreModel[lastIndex - firstIndex + 1];
            for (int i = firstIndex; i <= lastIndex; i++)
            {
                var dto = highScoreUsers[i];
                // dto.rank is treated as zero-based; adding one gives the displayed place.
                var friendScoreModel = FriendScoreModel.CreateLeadersModel(GetFriendUserInfo(dto), dto.rank + 1, dto.level);
                userModels[i - firstIndex] = friendScoreModel;
            }
            // The negated comparison sorts places in descending order.
            Array.Sort(userModels, (left, right) => -left.Place.CompareTo(right.Place));

            // The window bounds are passed back as 1-based places.
            return new FriendScoreboardModel(firstIndex + 1, lastIndex + 1, requestedPlace, highScoreUsers.Length, userModels, FriendScoreboardMode.Leaders);
        }

        private FriendUserModel GetFriendUserInfo(UserInfoDto dto)
        {
            var avatarUrl = _userAvatarProvider.GetSocialUserAvatar(dto.userSnId);

            // The last name is always empty, and IsMe compares the entry with the current
            // session's user.
            var userModel = new FriendUserModel(dto.userSnId, dto.firstName ?? string.Empty,
                string.Empty, _profileProvider.IsMe(_gameSession, dto.userSnId), avatarUrl);
            return userModel;
        }

    }
}
