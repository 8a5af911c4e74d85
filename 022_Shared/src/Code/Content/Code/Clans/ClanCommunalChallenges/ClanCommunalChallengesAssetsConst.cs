/*
 * Names of the text assets for clan communal challenges, each constant equal to its own name.
 * TextAssets gathers all fourteen into one array, so URLs, progress icons and action type and data
 * keys are handled as text like the header and lines.
 */
namespace BRITEVEX.Clans.API
{
    public class ClanCommunalChallengesAssetsConst
    {
        //Text
        public const string ChallengeIcon = "ChallengeIcon";
        public const string ChallengeBannerBackground = "ChallengeBannerBackground";
        public const string ChallengeArenaHeader = "ChallengeArenaHeader";
        public const string ChallengeArenaTextLineOne = "ChallengeArenaTextLineOne";
        public const string ChallengeArenaTextLineTwo = "ChallengeArenaTextLineTwo";
        public const string ChallengeArenaTextLineThree = "ChallengeArenaTextLineThree";
        public const string ChallengeArenaButtonText = "ChallengeArenaButtonText";
        /// <summary>
        /// The three background URL keys are parallel variants named active, completed and expired.
        /// </summary>
        public const string ChallengeArenaBackgroundActiveUrl = "ChallengeArenaBackgroundActiveUrl";
        public const string ChallengeArenaBackgroundCompletedUrl = "ChallengeArenaBackgroundCompletedUrl";
        public const string ChallengeArenaBackgroundExpiredUrl = "ChallengeArenaBackgroundExpiredUrl";
        public const string ChallengeArenaProgressIconLineOne = "ChallengeArenaProgressIconLineOne";
        public const string ChallengeArenaProgressIconLineTwo = "ChallengeArenaProgressIconLineTwo";
        public const string ChallengeArenaCtaActionType = "ChallengeArenaCtaActionType";
        public const string ChallengeArenaCtaActionData = "ChallengeArenaCtaActionData";

        /// <summary>
        /// Same order as the declarations; a new key must also be added here, or code that iterates
        /// TextAssets will not see it.
        /// </summary>
        public static readonly string[] TextAssets =
        {
            ChallengeIcon,
            ChallengeBannerBackground,
            ChallengeArenaHeader,
            ChallengeArenaTextLineOne,
            ChallengeArenaTextLineTwo,
            ChallengeArenaTextLineThree,
            ChallengeArenaButtonText,
            ChallengeArenaBackgroundActiveUrl,
            ChallengeArenaBackgroundCompletedUrl,
            ChallengeArenaBackgroundExpiredUrl,
            ChallengeArenaProgressIconLineOne,
            ChallengeArenaProgressIconLineTwo,
            ChallengeArenaCtaActionType,
            ChallengeArenaCtaActionData, 

        };
    }
}
