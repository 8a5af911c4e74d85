/*
 * Exposes whether the raffles feature is on and the current raffle model, with a change event. It
 * offers async refreshes for short info, raffles, draw results and wins, plus results lookup,
 * reward collection and payment rewards.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.Service
{
    public interface IRafflesService
    {
        bool IsFeatureOn { get; }
        IRafflesModel RafflesModel { get; }
        
        event Action<RafflesModel> OnRafflesModelChanged;

        Task RefreshRafflesShortInfo();
        Task RefreshRaffles();
        Task RefreshDrawResults();
        
        Task<RafflesResults> GetRafflesResults();
        
        Task CollectRewards(DrawResult drawResult);
        
        Task<RafflesPaymentRewardsModel> GetPaymentRewards(double[] prices);

        Task RefreshWins();
    }
}
