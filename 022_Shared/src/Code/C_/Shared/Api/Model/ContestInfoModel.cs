/*
 * Turns a ContestInfoResponse into a view of one contest whose end is pinned to the local clock,
 * so LeftToEnd and Progress change on each read. Player arrays, games and prize distribution start
 * empty for other code to fill.
 */
using System;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Tournamania.API.Contest.Dto;
using Core.Utils;

namespace BRITEVEX.Tournamania.API.Model
{
	public class ContestInfoModel
	{
		public readonly long Id;
		public readonly int PrizesCount;
		public readonly int TotalPlayers;
		public readonly double Prize;
	    public readonly DateTime EndTime;
		public readonly TimeSpan Duration;
        public readonly int LevelFrom;
		public readonly int LevelTo;
		public readonly bool IsInContest;
        public readonly string Name;

        public ContestUserInfoModel Me = new ContestUserInfoModel(new UserInfoDto(), string.Empty, 0);
		public ContestUserInfoModel[] Players = Array<ContestUserInfoModel>.Empty;
		public ContestUserInfoModel[] Top3 = Array<ContestUserInfoModel>.Empty;
		public GameIconViewModel[] Games = Array<GameIconViewModel>.Empty;
	    public System.Collections.Generic.List<ContestDistributionModel> PrizeDistribution = new System.Collections.Generic.List<ContestDistributionModel>(0);

        /// <summary>
        /// Built with DateTime.MinValue as the earlier end, so its EndTime is MinValue, since no
        /// measured time can be earlier.
        /// </summary>
        public static readonly ContestInfoModel Empty = new ContestInfoModel(new ContestInfoResponse(), DateTime.MinValue);

        public ContestInfoModel(ContestInfoResponse contestInfo, DateTime previousMeasuredEndTime)
        {
            Id = contestInfo.Id;

            var endTimeMeasured = DateTime.Now.AddMilliseconds(contestInfo.clientContestInfoDto.ttf);
	        // Keeps the earlier of this end and the previously measured end, so repeated refreshes
	        // never move the end later.
	        EndTime = endTimeMeasured < previousMeasuredEndTime ? endTimeMeasured : previousMeasuredEndTime;
            Duration = TimeSpan.FromMilliseconds(contestInfo.clientContestInfoDto.duration);

            TotalPlayers = contestInfo.clientContestInfoDto.totalPlayersCount;
            Prize = contestInfo.clientContestInfoDto.jackpot;
            PrizesCount = contestInfo.clientContestInfoDto.prizeDistributionSize;

            LevelFrom = contestInfo.clientContestInfoDto.rangeFrom;
            LevelTo = contestInfo.clientContestInfoDto.rangeTo;

            IsInContest = contestInfo.userInContest;
            Name = contestInfo.clientContestInfoDto.name;
        }

        public TimeSpan LeftToEnd => EndTime - DateTime.Now;

        /// <summary>
        /// Fraction of the duration still left: 30 minutes remaining of 60 gives 0.5, and it goes
        /// negative after EndTime.
        /// </summary>
        public float Progress => (float)LeftToEnd.Ticks / Duration.Ticks;
	}
}
