/*
 * Turns a UserInfoDto into a contest leaderboard entry with name, one-based rank, scaled score,
 * prize and account kind. The account kind decides whether a URL or a sprite sheet avatar is kept.
 */
using BRITEVEX.Tournamania.API.Contest.Dto;
using Evtero.Sprite;

namespace BRITEVEX.Tournamania.API.Model
{
	public class ContestUserInfoModel
	{
        private readonly string _avatarUrl;

        public readonly bool IsMe;
        public readonly bool IsInPrizeList;

        public readonly string SnId;
		public readonly string Name;
		public readonly double Score;
		public readonly int Rank;
		public readonly int ContestMaxPlayers;
		public readonly double Prize;
        public readonly bool IsStandalone;
        public readonly bool IsOneConnect;
        public readonly bool IsSocialNetwork;
        public readonly SpriteFrameSheet StandaloneAvatar;
        public readonly bool IsPlayingContestInLooserGroup;

        public bool HasEnteredContest => Score > 0d;
		public bool HasRank => Rank > 0;

		public string GetAvatarForSize(Evtero.Size size)
		{
            // Ignores the size and returns the stored URL, which is null for non-social users.
            return _avatarUrl;
		}

	    public ContestUserInfoModel(UserInfoDto userInfoDto, string avatarUrl, int divider, 
            bool isMe = false, bool isOutOfContest = false, bool isInPrizeList = false, int usersInSortedTh = -1,
            SpriteFrameSheet standaloneAvatar = null) {
            Name = userInfoDto.firstName;
		    // The DTO rank is zero-based, so adding 1 makes the top player rank 1, and HasRank is
		    // false only for negative DTO ranks.
		    Rank = userInfoDto.rank + 1;
		    Prize = userInfoDto.userPrize;
		    Score = userInfoDto.value / divider;
		    IsPlayingContestInLooserGroup = isOutOfContest && Score > 0d;
		    SnId = userInfoDto.userSnId;
            IsMe = isMe;
            IsInPrizeList = isInPrizeList;
            ContestMaxPlayers = usersInSortedTh;

		    // When snType is present, it decides the kind by matching the SnType values; any other
		    // number leaves all three flags false.
		    if (userInfoDto.snType.HasValue) {
		        IsStandalone = userInfoDto.snType == (int) SnType.Standalone;
		        IsOneConnect = userInfoDto.snType == (int) SnType.OneConnect;
		        IsSocialNetwork = userInfoDto.snType == (int) SnType.Facebook;
		    } else {
                // Without snType, no SnId means standalone. With an SnId, a saImageIndex means
                // OneConnect and its absence means social network, so exactly one flag is set.
                IsStandalone = userInfoDto.userSnId == null;
                IsOneConnect = userInfoDto.userSnId != null && userInfoDto.saImageIndex.HasValue;
                IsSocialNetwork = userInfoDto.userSnId != null && !userInfoDto.saImageIndex.HasValue;
		    }

            if (IsSocialNetwork)
		    {
		        _avatarUrl = avatarUrl;
		    }
            else
            {
                StandaloneAvatar = standaloneAvatar;
            }
        }

        private enum SnType
        {
            Facebook = 2,
            Standalone = 5,
            OneConnect = 11
        }
	}
}
