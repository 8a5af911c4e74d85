/*
 * Narrows a ContestsModel snapshot to running, visible tournaments. A contest runs while its ttf
 * in milliseconds exceeds the milliseconds elapsed since the snapshot's Time. Among running
 * contests sharing a name, only the one with the lowest fromLevel stays visible.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Model;
using System;

namespace BRITEVEX.Tournamania.API
{
    public static class TournamaniaDataExtensions
    {
        public static List<ContestResult> GetActiveTournamentsList(ContestsModel data) =>
            data.Contests.Where(c => c.contestListEntity.ttf - (long)(DateTime.UtcNow - data.Time.ToUniversalTime()).TotalMilliseconds > 0
                && !GetIgnoredTournamentsIds(data).Contains(c.contestListEntity.subContestId)).ToList();
        /// <summary>
        /// Example: running contests with one name and fromLevel 1 and 10 form a group of two;
        /// sorted by fromLevel, skipping the first yields the level 10 subContestId.
        /// </summary>
        public static List<int> GetIgnoredTournamentsIds(ContestsModel data)
        {
            long elapsedTimeFromResponseMs = (long)(DateTime.UtcNow - data.Time.ToUniversalTime()).TotalMilliseconds;

            return data.Contests
                .Where(tournament => tournament.contestListEntity.ttf - elapsedTimeFromResponseMs > 0)
                .GroupBy(t => t.contestListEntity.name)
                .Where(g => g.Count() > 1)
                .SelectMany(g => g.OrderBy(c => c.contestListEntity.fromLevel).Skip(1))
                .Select(c => c.contestListEntity.subContestId)
                .ToList();
        }

        public static bool IsAnyTournamentActive(ContestsModel data) => GetActiveTournamentsList(data).Count > 0;
    }
}
