/*
 * Provides an Empty ContestInfoModel and an implicit conversion to the API's ContestInfoModel. The
 * conversion rebuilds a ContestInfoResponse from this model's fields and constructs the target
 * from that response and the end time. It then copies users, games and prize distribution across,
 * converting each user with ToNewer. Collections that are null here are not assigned, so the
 * target keeps whatever its constructor gave them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using BRITEVEX.Tournamania.API.Contest.Dto;
using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;
using NewerContestInfoModel = BRITEVEX.Tournamania.API.Model.ContestInfoModel;
using NewerContestUserInfoModel = BRITEVEX.Tournamania.API.Model.ContestUserInfoModel;
using NewerContestDistributionModel = BRITEVEX.Tournamania.API.Model.ContestDistributionModel;

namespace BRITEVEX.Shared.Tournamania.Model
{
    public partial class ContestInfoModel
    {
        // avatar size chosen: no file of the sources gives it
        private static readonly Size NewerAvatarSize = new Size(100, 100);

        /// <summary>
        /// Every collection is an empty instance rather than null, so callers can enumerate them
        /// without checks.
        /// </summary>
        public static readonly ContestInfoModel Empty = new ContestInfoModel(new ContestInfoResponse(), DateTime.MinValue)
        {
            Me = new ContestUserInfoModel(new UserInfoDto(), null, 1),
            Players = new ContestUserInfoModel[0],
            Top3 = new ContestUserInfoModel[0],
            Games = new GameIconViewModel[0],
            PrizeDistribution = new List<ContestDistributionModel>(0)
        };

        public static implicit operator NewerContestInfoModel(ContestInfoModel contest)
        {
            // A null contest converts to null instead of throwing.
            if (contest == null)
                return null;

            // Remaining time is measured from local now to EndTime: 1500.2 ms left gives a ttf of
            // 1501, and an end already past gives 0.
            var timeLeft = (contest.EndTime - DateTime.Now).TotalMilliseconds;
            var response = new ContestInfoResponse
            {
                Id = contest.Id,
                userInContest = contest.IsInContest,
                clientContestInfoDto = new ClientContestInfoDto
                {
                    ttf = timeLeft > 0 ? (long)Math.Ceiling(timeLeft) : 0,
                    duration = (long)contest.Duration.TotalMilliseconds,
                    totalPlayersCount = contest.TotalPlayers,
                    jackpot = contest.Prize,
                    prizeDistributionSize = contest.PrizesCount,
                    rangeFrom = contest.LevelFrom,
                    rangeTo = contest.LevelTo,
                    name = contest.Name
                }
            };

            // The target is seeded from the rebuilt response and the same EndTime; the assignments
            // below then set its collections.
            var newer = new NewerContestInfoModel(response, contest.EndTime);
            if (contest.Me != null)
                newer.Me = ToNewer(contest.Me);
            if (contest.Players != null)
                newer.Players = contest.Players.Select(ToNewer).ToArray();
            if (contest.Top3 != null)
                newer.Top3 = contest.Top3.Select(ToNewer).ToArray();
            // The same games array is shared by both models, not copied.
            if (contest.Games != null)
                newer.Games = contest.Games;
            // Each prize range is copied into a new distribution model with the same From, To and
            // Prize.
            if (contest.PrizeDistribution != null)
                newer.PrizeDistribution = contest.PrizeDistribution
                    .Select(p => new NewerContestDistributionModel { From = p.From, To = p.To, Prize = p.Prize })
                    .ToList();
            return newer;
        }

        private static NewerContestUserInfoModel ToNewer(ContestUserInfoModel user)
        {
            // Rank is shifted down by one for the DTO, so rank 1 here becomes 0 there.
            var dto = new UserInfoDto
            {
                firstName = user.Name,
                userSnId = user.SnId,
                value = user.Score,
                rank = user.Rank - 1,
                userPrize = user.Prize
            };
            // Standalone users get no avatar URL; all other users request an avatar of
            // NewerAvatarSize.
            var avatarUrl = user.IsStandalone ? null : user.GetAvatarForSize(NewerAvatarSize);
            return new NewerContestUserInfoModel(dto, avatarUrl, 1, user.IsMe, user.IsPlayingContestInLooserGroup,
                user.IsInPrizeList, user.ContestMaxPlayers, user.StandaloneAvatar);
        }
    }
}
