/*
 * Registers and removes recovery handlers by bonus type, raises BonusRecovered with a bonus type,
 * and runs recovery of purchased bonuses under a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Bonuses.API.Contracts
{
    public interface IBonusPurchaseRecoverService
    {
        void AddBonusHandler(BonusTypeId bonusType, Func<Task> handler);
        void RemoveBonusHandler(BonusTypeId bonusType);
        event Func<BonusTypeId, Task> BonusRecovered;
        Task RunPurchasedBonusesRecovery(CancellationToken token);
    }
}
