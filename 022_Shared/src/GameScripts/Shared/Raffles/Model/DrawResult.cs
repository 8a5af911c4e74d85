/*
 * Holds one raffle draw's outcome for the current user together with the public winner list, both
 * filled from a DrawResultDto by DrawResultFromDto. GetCoinsReward then reads the user's own wins,
 * and falls back on the first-place prize when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Raffles.Model;
using Evtero.Ext;
using BRITEVEX.Bonuses.API.Models.Raffles;
using XLog;

namespace BRITEVEX.Shared.Raffles.Model
{
    public class DrawResult
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("DrawResult");
        
        public class WinnerInfo
        {
            public string Name;
            public long Place;
            public string Ticket;
            public long Prize;
        }

        public class Win
        {
            public string Ticket;
            public long Place;
            public long Prize;
        }

        public long AdditionalWinners;
        public long AdditionalPrize;
        /// <summary>
        /// -1 and Invalid mark a result that has not yet been filled from a DTO.
        /// </summary>
        public long RaffleId = -1;
        public RaffleType RaffleType = RaffleType.Invalid;
        public List<Win> Wins = new List<Win>();
        public DateTime DrawTime;
        public bool Collected = true;
        public List<WinnerInfo> Winners = new List<WinnerInfo>();

        public void DrawResultFromDto(DrawResultDto dto)
        {
            if (dto != null)
            {
                // Missing winners or missing rewards become an empty list or a prize of 0 rather
                // than null.
                Winners = dto.winners?.Select(w => new WinnerInfo
                {
                    Name = w.fullName,
                    Place = w.place,
                    Ticket = w.ticket,
                    Prize = w.reward?.amount ?? 0L,
                }).ToList() ?? new List<WinnerInfo>();

                AdditionalPrize = dto.regularDrawPrizes?.maxPrize ?? 0L;
                AdditionalWinners = dto.regularDrawPrizes?.places ?? 0L;
                
                Wins = dto.userLastDrawResult?.wins?.Select(t => new Win
                {
                    Ticket = t.ticket,
                    Place = t.place,
                    Prize = t.reward?.amount ?? 0L
                }).ToList() ?? new List<Win>();
                // When user draw data is absent, RaffleId stays -1 and RaffleType parses to
                // Invalid, the same values as the default state.
                DrawTime = (dto.userLastDrawResult?.drawTs ?? 0L).ToDateTime();
                RaffleId = dto.userLastDrawResult?.raffleId ?? -1;
                RaffleType = RaffleTypeParser.Parse(dto.userLastDrawResult?.raffleType ?? string.Empty);
            }
            else
            {
                // Only the user-draw fields are reset here, so Winners, AdditionalPrize and
                // AdditionalWinners keep their previous values.
                Log.Warn("Argument dto is null. Reset to default state");
                Wins = new List<Win>();
                DrawTime = DateTime.MinValue;
                RaffleId = -1L;
                RaffleType = RaffleType.Invalid;
            }
        }

        public WinnerInfo GetWinnerByPlace(int place)
        {
            // An absent place yields an empty WinnerInfo with Prize 0 and a null Name and Ticket,
            // so callers need no null check.
            return Winners.FirstOrDefault(w => w.Place == place) ?? new WinnerInfo();
        }

        public long GetCoinsReward()
        {
            // E.g. wins with prizes 100 and 50 give 150, while no wins gives the place-1 winner's
            // prize, or 0 if there is no such winner.
            return Wins.Any() ? Wins.Sum(r => r.Prize) : GetWinnerByPlace(1).Prize;
        }
    }
}
