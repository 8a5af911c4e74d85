/*
 * Keeps the client's view of raffles: upcoming raffles and tickets grouped by type, the nearest
 * draw, and draw results keyed by raffle id. The Update methods rebuild this state from server
 * DTOs and turn each millisecond countdown into an absolute UTC time at the moment of update. The
 * query methods read the state back with empty fallbacks instead of nulls. Each change to the draw
 * results swaps in a fresh dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Raffles.Model.Dto;
using BRITEVEX.Bonuses.API.Models.Raffles;

namespace BRITEVEX.Shared.Raffles.Model
{
    public class RafflesModel : IRafflesModel
    {
        public IDictionary<RaffleType, List<RaffleInfo>> Raffles { get; set; }
        public RaffleType NearestRaffleType { get; set; }
        public DateTime NearestDrawTime { get; set; }
        public IDictionary<RaffleType, List<string>> Tickets { get; set; }

        /// <summary>
        /// Keyed by RaffleId, so a later result for the same raffle replaces or updates the earlier
        /// one.
        /// </summary>
        private Dictionary<long, DrawResult> _drawResults;

        public RafflesModel()
        {
            Raffles = new Dictionary<RaffleType, List<RaffleInfo>>();
            NearestRaffleType = RaffleType.Invalid;
            NearestDrawTime = DateTime.MinValue;
            Tickets = new Dictionary<RaffleType, List<string>>();
            _drawResults = new Dictionary<long, DrawResult>();
        }

        public RaffleInfo GetNearestRaffleByType(RaffleType type)
        {
            if (Raffles.ContainsKey(type))
            {
                var raffles = Raffles[type];
                // Raffles whose DrawTime has passed are skipped; e.g. draws at now-1h and now+2h
                // give the +2h one, and no future raffle gives a new RaffleInfo with Id -1.
                return raffles?.Where(r => r.DrawTime > DateTime.UtcNow)?.OrderBy(r => r.DrawTime)
                           ?.FirstOrDefault() ?? new RaffleInfo();
            }
            else
            {
                return new RaffleInfo();
            }
        }

        public List<string> GetTicketsByType(RaffleType type)
        {
            List<string> tickets;
            return Tickets.TryGetValue(type, out tickets) ? tickets : new List<string>();
        }

        public int GetTicketsCount()
        {
            return Tickets.Sum(t => t.Value.Count);
        }

        public bool HaveRaffleByType(RaffleType type)
        {
            return Raffles.ContainsKey(type) && Raffles[type].Any();
        }
        
        public bool HaveTicketsByType(RaffleType raffleType)
        {
            return GetTicketsByType(raffleType).Count > 0;
        }

        public bool HaveTicketsOfSeveralRaffleTypes()
        {
            return Tickets.Values.Count(tickets => tickets.Any()) > 1;
        }

        public bool HaveResultOfSeveralRaffleTypes()
        {
            var raffleTypes = _drawResults.Values.Select(result => result.RaffleType).Distinct();
            return raffleTypes.Count() > 1;
        }

        public RaffleType GetDefaultTicketType()
        {
            // When both types have tickets this returns Invalid, golden only gives Golden, and
            // silver only or no tickets at all gives Silver.
            var haveSilverTickets = HaveTicketsByType(RaffleType.Silver);
            var haveGoldenTickets = HaveTicketsByType(RaffleType.Golden);
            
            if (haveSilverTickets && haveGoldenTickets)
            {
                return RaffleType.Invalid;
            }
            else if (!haveSilverTickets && haveGoldenTickets)
            {
                return RaffleType.Golden;
            }
            else
            {
                //Silver tickets by default
                return RaffleType.Silver;
            }
        }

        public IEnumerable<DrawResult> GetDrawResults()
        {
            return _drawResults.Values;
        }

        public DrawResult GetOldestResult()
        {
            // First throws when there are no results, so callers must check GetDrawResults
            // beforehand.
            return _drawResults.OrderBy(r => r.Value.DrawTime).First().Value;
        }

        public void SetDrawResult(DrawResult drawResult)
        {
            // Copies before writing, so the dictionary behind values that earlier GetDrawResults
            // callers hold is never modified.
            var result = new Dictionary<long, DrawResult>(_drawResults);
            result[drawResult.RaffleId] = drawResult;
            _drawResults = result;
        }
        
        public void UpdateFromRafflesInfoDto(List<RaffleInfoDto> dto)
        {
            // Groups by the raw type string and only then parses the key, so two different unknown
            // strings both parse to Invalid and ToDictionary throws on the duplicate key. Missing
            // prize data yields -1 in each prize field.
            Raffles = dto.GroupBy(r => r.raffleType, r => r).ToDictionary(r => RaffleTypeParser.Parse(r.Key),
                r => r.Select(v => new RaffleInfo
                {
                    Id = v.id,
                    DrawTime = MilisecondsDeltaToDateTime(v.timeLeftToDraw),
                    FirstPlacePrize = v.rafflePrize?.firstPlacePrize ?? RaffleInfo.InvalidRaffleId,
                    SecondPlacePrize = v.rafflePrize?.secondPlacePrize ?? RaffleInfo.InvalidRaffleId,
                    AdditionalPlacesCount = v.rafflePrize?.places ?? RaffleInfo.InvalidRaffleId
                }).ToList());

            // Unlike Raffles, this groups by the parsed type, so tickets of all unknown types
            // merge under Invalid.
            Tickets = dto.GroupBy(r => RaffleTypeParser.Parse(r.raffleType), r => r)
                .ToDictionary(r => r.Key, r => r.SelectMany(raf => raf.tickets).ToList());


            if (dto.Any())
            {
                // The smallest remaining countdown decides the nearest draw; with an empty list
                // only the type is reset and NearestDrawTime keeps its previous value.
                var raffleInfo = dto.OrderBy(r => r.timeLeftToDraw).First();
                NearestDrawTime = MilisecondsDeltaToDateTime(raffleInfo.timeLeftToDraw);
                NearestRaffleType = RaffleTypeParser.Parse(raffleInfo.raffleType);
            }
            else
            {
                NearestRaffleType = RaffleType.Invalid;
            }
        }


        public void UpdateFromShortRaffleInfoDto(RaffleShortInfoDto dto)
        {
            if (dto.raffleShortcuts.Any())
            {
                var raffleInfo = dto.raffleShortcuts.OrderBy(r => r.timeLeftToDraw).First();
                NearestDrawTime = MilisecondsDeltaToDateTime(raffleInfo.timeLeftToDraw);
                NearestRaffleType = RaffleTypeParser.Parse(raffleInfo.raffleType);
            }
            else
            {
                NearestRaffleType = RaffleType.Invalid;
            }
        }

        public void UpdateFromDrawResultDto(List<DrawResultDto> dto)
        {
            var drawResults = new Dictionary<long, DrawResult>(_drawResults);
            foreach (var drawResultDto in dto)
            {
                // Entries without user draw data have no raffle id to key on and are skipped.
                if (drawResultDto.userLastDrawResult == null)
                {
                    continue;
                }
                var raffleId = drawResultDto.userLastDrawResult.raffleId;
                DrawResult result;
                // A known raffle's existing DrawResult is updated in place, only new ones are
                // added to the copy, and the copy then replaces the field.
                if (!_drawResults.TryGetValue(raffleId, out result))
                {
                    result = drawResults[raffleId] = new DrawResult();
                }

                result.DrawResultFromDto(drawResultDto);
            }
            _drawResults = drawResults;
        }

        private DateTime MilisecondsDeltaToDateTime(long ms)
        {
            // E.g. 90000 ms gives now plus 90 seconds, in UTC.
            return DateTime.UtcNow + TimeSpan.FromMilliseconds(ms);
        }
    }
}
