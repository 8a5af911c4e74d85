/*
 * Async checks of which after-purchase bonuses are active, either overall or for one payment
 * option id, with a DataUpdated event.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Payments.Service
{
    public interface IAfterPurchaseBonusIndicatorsService
    {
        Task<AfterPurchaseBonusType[]> GetBonusIndicatorsData();
        Task<bool> HasActiveBonus(AfterPurchaseBonusType bonusType);
        Task<bool> HasActiveBonusByOption(AfterPurchaseBonusType bonusType, int optionId);
        event Action DataUpdated;
    }
}
