/*
 * Extension helpers that detect a level-up from a spin response. They also turn experience values
 * into the progress fraction and the formatted experience strings that the user info services use.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.UserInfo;
using System;
using System.Globalization;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public static class UserInfoExtensions
    {
        /// <summary>
        /// True only when the response level is above the provider's current level and the response
        /// carries level-up rewards.
        /// </summary>
        public static bool IsLevelUp(this IUserInfoProvider userInfoProvider, SpinResponseEx response)
        {
            return response.UserStatus.Level > userInfoProvider.UserLevel && response.LevelUpRewards != null;
        }

        public static void AddExperience(this IUserInfoService userInfoService, double xp)
        {
            double xpToNextLevel;
            if (!double.TryParse(userInfoService.XpToNextLevel.ToString(), out xpToNextLevel) ||
                xpToNextLevel.IsInsignificant(0.01))
                return;

            // Example: XpToNextLevel 100, Progress 0.5 and xp 20 give currentXp 80 and progress 1
            // - 80*0.5/100 = 0.6. currentXp is clamped at 0.
            var fulfillment = 1f - userInfoService.Progress;
            var currentXp = Math.Max(xpToNextLevel - xp, 0);
            var newLevelFulfillmentPercent = 1 - currentXp * fulfillment / xpToNextLevel;

            userInfoService.SetProgress((float) newLevelFulfillmentPercent,
                new Experience(currentXp.ToString("F0", CultureInfo.InvariantCulture)));
        }

        public static void UpdateStateFromSpinResponse(this IUserInfoUpdater userInfoUpdater, UserStatus userStatus)
        {
            // Progress is the share of the level interval already earned. Prev 100, Next 300 and
            // Experience 150 give 0.25, with 150 still needed.
            var xpAfterPrevLevel = userStatus.Experience - userStatus.PrevLevelExperience;
            var neededXp = Math.Max(userStatus.NextLevelExperience - userStatus.Experience, 0);
            var xpForLevelInterval = userStatus.NextLevelExperience - userStatus.PrevLevelExperience;

            userInfoUpdater.Update(userStatus.Level, (float)(xpAfterPrevLevel / xpForLevelInterval),
                new Experience(userStatus.Experience.ToString("F0", CultureInfo.InvariantCulture)),
                new Experience(neededXp.ToString("F0", CultureInfo.InvariantCulture)),
                userStatus.NextLevelReward.ToString("F0", CultureInfo.InvariantCulture));
        }
    }
}
