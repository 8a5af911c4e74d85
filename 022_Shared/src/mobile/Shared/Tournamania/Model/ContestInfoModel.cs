/*
 * Builds a client-side snapshot of one contest from a ContestInfoResponse, with derived timing
 * that is computed again on every read. The end time is fixed once in the constructor, and
 * LeftToEnd and Progress are recalculated from the current clock. Me, Players, Top3, Games and
 * PrizeDistribution are not set by the constructor and stay null until assigned.
 */
using System;
using System.Collections.Generic;
using Evtero;
using SYDENOR.Common.Utils;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;

namespace BRITEVEX.Shared.Tournamania.Model
{
    public partial class ContestInfoModel
    {
        public readonly long Id;
        public ContestUserInfoModel Me;
        public ContestUserInfoModel[] Players;
        public ContestUserInfoModel[] Top3;

        public readonly int PrizesCount;
        public readonly int TotalPlayers;
        public readonly double Prize;
        public readonly DateTime EndTime;
        public readonly TimeSpan Duration;
        public GameIconViewModel[] Games;
        public List<ContestDistributionModel> PrizeDistribution;
        public readonly int LevelFrom;
        public readonly int LevelTo;
        public readonly bool IsInContest;
        public readonly string Name;


        /// <summary>
        /// Turns negative once EndTime has passed, because it is measured against the local clock
        /// on each read.
        /// </summary>
        public TimeSpan LeftToEnd
        {
            get
            {
                return EndTime - DateTime.Now;
            }
        }

        /// <summary>
        /// Fraction of the contest still remaining, not elapsed: 15 minutes left of a 60 minute
        /// Duration gives 0.25; it falls below zero after the end.
        /// </summary>
        public float Progress
        {
            get
            {
                TimeSpan d = LeftToEnd;
                return d.Ticks / (float) Duration.Ticks;
            }
        }

        public ContestInfoModel(ContestInfoResponse contestInfo, DateTime previousMeasuredEndTime)
        {
            Id = contestInfo.Id;
            // ttf is added to the local clock in milliseconds, so 600000 at 12:00 gives an
            // estimate of 12:10.
            DateTime endtime = DateTime.Now.AddMilliseconds(contestInfo.clientContestInfoDto.ttf);
            // Keeps the earlier of the fresh estimate and previousMeasuredEndTime, so the end time
            // never moves later between refreshes: a fresh 12:10 against a previous 12:08 keeps
            // 12:08. On a tie the previous value wins. A caller with no earlier measurement must
            // pass a later value for the fresh estimate to be used.
            if (endtime < previousMeasuredEndTime)
            {
                EndTime = endtime;
            }
            else
            {
                EndTime = previousMeasuredEndTime;
            }
            Duration = TimeSpan.FromMilliseconds(contestInfo.clientContestInfoDto.duration);
            TotalPlayers = contestInfo.clientContestInfoDto.totalPlayersCount;
            Prize = contestInfo.clientContestInfoDto.jackpot;
            PrizesCount = contestInfo.clientContestInfoDto.prizeDistributionSize;
            LevelFrom = contestInfo.clientContestInfoDto.rangeFrom;
            LevelTo = contestInfo.clientContestInfoDto.rangeTo;
            IsInContest = contestInfo.userInContest;
            Name = contestInfo.clientContestInfoDto.name;
        }
    }
}
