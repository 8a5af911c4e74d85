/*
 * Declares the asynchronous raffle API: fetching raffles, win history, offers, draw results and
 * purchase rewards, plus subscribing to pushed messages. It also declares the ticket and message
 * kinds that callers pass in.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models.Raffles;
using BRITEVEX.Shared.Raffles.Model.Dto;

namespace BRITEVEX.Shared.Raffles.API
{
    public interface IRafflesApi
    {
        Task<RaffleShortInfoDto> GetRafflesShortInfo();
        Task<List<RaffleInfoDto>> GetRaffles();
        Task<WinHistoryDto> GetWinHistory();
        Task<List<OfferInfoDto>> GetOffers();
        /// <summary>
        /// Takes an array of prices and returns a list of reward entries.
        /// </summary>
        Task<List<PurchaseRewardDto>> GetPurchaseRewards(double[] prices);
        Task<List<DrawResultDto>> GetDrawResults();
        Task<RaffleResultsDto> GetRafflesResult();
        /// <summary>
        /// The handler receives each payload as T, and the awaited result is a disposable handle.
        /// </summary>
        Task<IDisposable> SubscribeMessage<T>(Message message, Action<T> handler);
    }
    
    public enum TicketType
    {
        GOLD,
        SILVER
    }

    public enum Message
    {
        GotTickets,
        WinRaffle
    }
}
