/*
 * Wraps one leaderboard entry from a UserInfoDto for display. The constructor converts the server
 * rank to a one-based Rank and scales the raw value by the given divider to get Score. A user with
 * no SnId is treated as standalone and keeps the supplied sprite sheet instead of an avatar
 * function.
 */
using Evtero;
using Evtero.Graphics;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.Utils;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Shared.Tournamania.Model
{
    public class ContestUserInfoModel
    {
        /// <summary>
        /// Stays null for standalone users, because the constructor returns before assigning it.
        /// </summary>
        private readonly UserAvatarUriDelegate _avatarFunc;
        public readonly bool IsMe;
        public readonly bool IsInPrizeList;
        public readonly string SnId;
        public readonly string Name;
        public readonly double Score;
        public readonly int Rank;
        public readonly int ContestMaxPlayers;
        public readonly double Prize;
        public readonly bool IsStandalone;
        public readonly SpriteFrameSheet StandaloneAvatar;
        /// <summary>
        /// True only when the user is marked out of contest but still has a positive Score.
        /// </summary>
        public readonly bool IsPlayingContestInLooserGroup;

        public bool HasEnteredContest
        {
            get
            {
                // A zero or negative Score counts as not entered.
                return Score > 0;
            }
        }

        public bool HasRank
        {
            get
            {
                // Rank is already one-based here, so a server rank of 0 gives 1 and counts as
                // ranked; a server rank of -1 gives 0 and does not.
                return Rank > 0;
            }
        }

        /// <summary>
        /// Call only for non-standalone users; standalone users have no avatar function and should
        /// use StandaloneAvatar instead.
        /// </summary>
        public string GetAvatarForSize(Size size)
        {
            return _avatarFunc(SnId, size.Width, size.Height);
        }

        public ContestUserInfoModel(UserInfoDto userInfoDto, UserAvatarUriDelegate avatarFunc, int divider, bool isMe = false, bool isOutOfContest = false, bool isInPrizeList = false, int usersInSortedTh = -1, SpriteFrameSheet standaloneAvatar = null)
        {
            Name = userInfoDto.firstName;
            // Server ranks are zero-based; adding 1 turns rank 0 into display rank 1.
            Rank = userInfoDto.rank + 1;
            Prize = userInfoDto.userPrize;
            // divider scales the raw server value into the displayed score.
            Score = userInfoDto.value / divider;
            IsPlayingContestInLooserGroup = isOutOfContest && Score > 0;
            SnId = userInfoDto.userSnId;
            IsMe = isMe;
            IsInPrizeList = isInPrizeList;
            ContestMaxPlayers = usersInSortedTh;
            // A null SnId is the only thing that marks a user as standalone; an empty string does
            // not.
            IsStandalone = userInfoDto.userSnId == null;
            if (IsStandalone)
            {
                StandaloneAvatar = standaloneAvatar;
                return;
            }
            _avatarFunc = avatarFunc;
        }
    }
}
