/*
 * Builds a readonly-field view of one draw's win history from its DTO, converting the draw
 * timestamp and parsing reward types. Null input at any level becomes an empty list rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Raffles.Model.Dto;

namespace BRITEVEX.Shared.Raffles.Model
{
    public class RafflesWinHistoryModel
    {
        /// <summary>
        /// Shared instance for no history: an empty win list and DrawTime set to DateTime.MaxValue.
        /// </summary>
        public static readonly RafflesWinHistoryModel Empty = new RafflesWinHistoryModel(null);

        public readonly List<WinConfig> WinConfigs;
        public readonly DateTime DrawTime;

        public RafflesWinHistoryModel(WinHistoryDto dto)
        {
            if (dto != null)
            {
                // drawTs is Unix milliseconds; for example, 90000 becomes 90 seconds after the
                // epoch, in UTC.
                DrawTime = DateTimeOffset.FromUnixTimeMilliseconds(dto.drawTs).UtcDateTime;
                // Reward type strings the parser does not know become WinReward.Type.Invalid, but
                // those rewards are still kept.
                WinConfigs = dto.winConfigs?.Select(wc => new WinConfig(wc.place, wc.ticket,
                        wc.rewards?.Select(r => new WinReward(RaffleWinRewardTypeParser.Parse(r.type), r.value)).ToList()
                        ?? new List<WinReward>()))
                    .ToList() ?? new List<WinConfig>();
            }
            else
            {
                WinConfigs = new List<WinConfig>();
                DrawTime = DateTime.MaxValue;
            }
        }

        public class WinConfig
        {
            public readonly long Place;

            public readonly string Ticket;

            public readonly List<WinReward> Rewards;

            public WinConfig(long place, string ticket, List<WinReward> rewards)
            {
                Place = place;
                Ticket = ticket;
                Rewards = rewards;
            }
        }
    }
}
