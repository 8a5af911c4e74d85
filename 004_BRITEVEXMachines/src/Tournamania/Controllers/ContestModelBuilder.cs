/*
 * Turns a tournament contest response into view models for the contest screen. BuildContest
 * assembles the whole model: it calls BuildUser for the current user, for the neighbour rows from
 * CreatePlayersList and for the high scores, maps the prize ranges and picks the contest's other
 * playable games. BuildUser takes the full response as well as the row, because its flags and
 * thresholds come from the shared contest info. Every caller passes the current user's level, so
 * all rows of one contest use the same points divider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicConfig;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Tournamania.Model;
namespace BRITEVEX.Machines.Tournamania.Controllers
{
    public class ContestModelBuilder
    {
        private readonly ISocialNetwork _socialNetwork;
        private readonly GameSession _gameSession;
        private readonly StandaloneAvatarProvider _standaloneAvatarProvider;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly GameIconViewModelBuilder _builder;

        public ContestModelBuilder(ISocialNetwork socialNetwork, GameSession gameSession,
            StandaloneAvatarProvider standaloneAvatarProvider, IDynamicConfig dynamicConfig, GameIconViewModelBuilder builder)
        {
            _socialNetwork = socialNetwork;
            _gameSession = gameSession;
            _standaloneAvatarProvider = standaloneAvatarProvider;
            _dynamicConfig = dynamicConfig;
            _builder = builder;
        }

        public ContestUserInfoModel BuildUser(UserInfoDto dto, ContestInfoResponse contestDto, int currentUserLevel)
        {
            // True when called with the response's own userInfoDto, as happens for the current
            // user's row in BuildContest and CreatePlayersList.
            var isMe = dto == contestDto.userInfoDto;
            // Set only for a rank of -1 while totalPlayersCount is at least usersInSortedTh; with
            // 50 players and a threshold of 100 it is false.
            var show = dto.rank == -1 && !(contestDto.clientContestInfoDto.totalPlayersCount < contestDto.clientContestInfoDto.usersInSortedTh);
            // Both bounds are exclusive: with a prizeDistributionSize of 10, ranks 1 to 9 give
            // true, while rank 0 and rank 10 give false.
            var rankVisible = dto.rank > 0 && dto.rank < contestDto.clientContestInfoDto.prizeDistributionSize;
            // Any level below 10 reads a separate config key.
            var divider = currentUserLevel < 10 ? _dynamicConfig.Get<int>("tournamania:level_1_to_9_points_divider") : _dynamicConfig.Get<int>("tournamania:points_divider");
            return new ContestUserInfoModel(dto, _socialNetwork.GetUserAvatarUriDelegate, divider, isMe, show, rankVisible, contestDto.clientContestInfoDto.usersInSortedTh,
                dto.saImageIndex.HasValue ? _standaloneAvatarProvider.LoadAvatar(dto.saImageIndex.Value) : null);
        }

        public ContestInfoModel BuildContest(ContestInfoResponse dto, int gameId, DateTime previousMeasuredEndTime)
        {
            // Games keeps the contest's subtypes other than gameId, ordered by unlock level, and
            // drops ids the session cannot resolve and games that are coming soon, unavailable or
            // in maintenance; a null highScores gives an empty Top3.
            var model = new ContestInfoModel(dto, previousMeasuredEndTime)
            {
                Me = BuildUser(dto.userInfoDto, dto, dto.userInfoDto.level),
                Players = CreatePlayersList(dto),
                Top3 = (dto.highScores ?? Enumerable.Empty<UserInfoDto>()).Select(h => BuildUser(h, dto, dto.userInfoDto.level)).ToArray(),
                PrizeDistribution = BuildPrizeDistribution(dto.prizesDistribution),
                Games = dto.clientContestInfoDto.gameSubtypeId
                    .Where(g => g != gameId)
                    .Select(g => _gameSession.Games.GetById(g))
                    .Where(g => g != null && !g.IsComingSoon && g.IsAvailable && !g.IsMaintenance)
                    .OrderBy(g => g.UnlockedFromLevel)
                    .Select(g => (BRITEVEX.Games.API.Model.GameIconViewModel)_builder.Build(g))
                    .ToArray()
            };
            return model;
        }

        private static List<ContestDistributionModel> BuildPrizeDistribution(List<BRITEVEX.Tournamania.API.Model.ContestDistributionModel> prizesDistribution)
        {
            // A null list yields an empty one, so PrizeDistribution is never null.
            return (prizesDistribution ?? new List<BRITEVEX.Tournamania.API.Model.ContestDistributionModel>())
                .Select(p => new ContestDistributionModel { From = p.From, To = p.To, Prize = p.Prize }).ToList();
        }

        private static List<ContestDistributionModel> BuildPrizeDistribution(double[] prizesDistribution)
        {
            if (prizesDistribution == null || prizesDistribution.Length == 0)
            {
                return new List<ContestDistributionModel>();
            }
            var models = new List<ContestDistributionModel>(10);
            // GroupBy gathers equal prizes even when they are not adjacent, in order of first
            // appearance, so [100, 50, 50, 10] gives ranges 1-1 for 100, 2-3 for 50 and 4-4 for
            // 10, with globalPos advancing by each group's count.
            var groups = prizesDistribution.GroupBy(x => x);
            var globalPos = 1;
            foreach (var group in groups)
            {
                var count = group.Count();
                models.Add(new ContestDistributionModel
                {
                    From = globalPos,
                    To = globalPos + count - 1,
                    Prize = group.Key
                });
                globalPos += count;
            }
            return models;
        }

        private ContestUserInfoModel[] CreatePlayersList(ContestInfoResponse contestInfo)
        {
            var list = new List<ContestUserInfoModel>(3);
            // With prevUsers present, the rows are the last nextUsers entry if there is one, then
            // the current user, then prevUsers from the front until there are three rows.
            if (contestInfo.prevUsers != null && contestInfo.prevUsers.Any())
            {
                if (contestInfo.nextUsers != null && contestInfo.nextUsers.Any())
                {
                    list.Add(BuildUser(contestInfo.nextUsers.Last(), contestInfo,contestInfo.userInfoDto.level));
                }
                list.Add(BuildUser(contestInfo.userInfoDto, contestInfo, contestInfo.userInfoDto.level));
                list.AddRange(contestInfo.prevUsers.Take(3 - list.Count).Select(dto => BuildUser(dto, contestInfo, contestInfo.userInfoDto.level)));
                return list.ToArray();
            }
            if (contestInfo.nextUsers != null && contestInfo.nextUsers.Any())
            {
                // Keeps only the last two entries: with five nextUsers it skips 3 and takes 2,
                // with one it skips 0; the current user is then added last.
                list.AddRange(contestInfo.nextUsers.Skip(Math.Max(0, contestInfo.nextUsers.Length - 3 + 1)).Take(2).Select(dto => BuildUser(dto, contestInfo, contestInfo.userInfoDto.level)));
            }
            list.Add(BuildUser(contestInfo.userInfoDto, contestInfo, contestInfo.userInfoDto.level));
            return list.ToArray();
        }
    }
}
