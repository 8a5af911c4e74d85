/*
 * Builds a results table from the last golden and silver draws, with one DrawInfo row per place
 * pairing each type's winner name and formatted amount, plus each draw's local time. A null DTO,
 * as used by Empty, gives no rows and default times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Raffles.Model.Dto;
using Linq.Extras;

namespace BRITEVEX.Shared.Raffles.Model
{
    public class RafflesResults
    {
        public static readonly RafflesResults Empty = new RafflesResults(null);

        public class DrawInfo
        {
            public string Place;

            public string GoldenName;
            public string GoldenValue;

            public string SilverName;
            public string SilverValue;
        }

        public readonly List<DrawInfo> Wins;

        public readonly DateTime GoldenTime;
        public readonly DateTime SilverTime;

        public RafflesResults(RaffleResultsDto dto)
        {
            if (dto == null)
            {
                Wins = new List<DrawInfo>();
                return;
            }

            // Used when a type has no draw: time 0 and no winners, so the code below needs no null
            // checks.
            var emptyDraw = new RaffleResultsDto.ResultInfo
            {
                ts = 0,
                type = RaffleType.Invalid.ToString(),
                wins = new RaffleResultsDto.WinnerInfo[0]
            };

            var goldenDraw = dto.draws.FirstOrDefault(d => RaffleTypeParser.Parse(d.type) == RaffleType.Golden, emptyDraw);
            var silverDraw = dto.draws.FirstOrDefault(d => RaffleTypeParser.Parse(d.type) == RaffleType.Silver, emptyDraw);

            // Adds the millisecond timestamp to the Unix epoch; the result has Unspecified kind,
            // which ToLocalTime treats as UTC before converting.
            var goldenTime = new DateTime(1970, 1, 1);
            goldenTime = goldenTime.AddMilliseconds(goldenDraw.ts);
            GoldenTime = goldenTime.ToLocalTime();

            var silverTime = new DateTime(1970, 1, 1);
            silverTime = silverTime.AddMilliseconds(silverDraw.ts);
            SilverTime = silverTime.ToLocalTime();

            // The row count follows the longer list; e.g. 3 golden and 1 silver winners give 3
            // rows, and rows 2 and 3 have empty silver cells.
            var maxWinnersCount = Math.Max(goldenDraw.wins.Length, silverDraw.wins.Length);
            Wins = new List<DrawInfo>(maxWinnersCount);

            for (var index = 0; index < maxWinnersCount; index++)
            {
                var info = new DrawInfo();
                
                info.Place = (index+1).ToString();

                info.GoldenName = goldenDraw.wins.Length > index ? goldenDraw.wins[index].name : string.Empty;
                // n0 formats with group separators and no decimals in the current culture, e.g.
                // 1234567 as 1,234,567 in en-US.
                info.GoldenValue = goldenDraw.wins.Length > index ? $"{goldenDraw.wins[index].amount:n0}" : string.Empty;
                
                info.SilverName = silverDraw.wins.Length > index ? silverDraw.wins[index].name : string.Empty;
                info.SilverValue = silverDraw.wins.Length > index ? $"{silverDraw.wins[index].amount:n0}" : string.Empty;
                
                Wins.Add(info);  
            }
        }
    }
}
