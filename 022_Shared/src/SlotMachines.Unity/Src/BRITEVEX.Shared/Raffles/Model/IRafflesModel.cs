/*
 * Describes the client-side raffle state: raffles and ticket ids grouped by raffle type, the
 * nearest draw, and the draw results. The state is filled from server DTOs through the UpdateFrom
 * methods and SetDrawResult. It is then queried by type, by ticket count, or by whether tickets or
 * results exist for more than one raffle type.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Bonuses.API.Models.Raffles;
using BRITEVEX.Shared.Raffles.Model.Dto;

namespace BRITEVEX.Shared.Raffles.Model
{
    public interface IRafflesModel
    {
        IDictionary<RaffleType, List<RaffleInfo>> Raffles { get; }
        IDictionary<RaffleType, List<string>> Tickets { get; }
        RaffleType NearestRaffleType { get; }
        
        DateTime NearestDrawTime { get; }

        void SetDrawResult(DrawResult drawResult);
        
        void UpdateFromRafflesInfoDto(List<RaffleInfoDto> dto);
        void UpdateFromShortRaffleInfoDto(RaffleShortInfoDto dto);
        void UpdateFromDrawResultDto(List<DrawResultDto> dto);

        RaffleInfo GetNearestRaffleByType(RaffleType type);
        List<string> GetTicketsByType(RaffleType type);
        RaffleType GetDefaultTicketType();
        IEnumerable<DrawResult> GetDrawResults();
        DrawResult GetOldestResult();
        
        int GetTicketsCount();
        bool HaveRaffleByType(RaffleType type);
        bool HaveTicketsByType(RaffleType raffleType);
        
        bool HaveTicketsOfSeveralRaffleTypes();
        bool HaveResultOfSeveralRaffleTypes();
    }
    
    public enum RaffleType {
        Invalid = -1,
        /// <summary>
        /// None has the same value, -1, as Invalid, so the two compare equal.
        /// </summary>
        None = Invalid,
        Golden = 0,
        Silver
    }
}
