/*
 * Queue-like store; HasBonusGames can be checked before dequeuing the next entry.
 */
using BonusGame.Api.Model.Dto;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Contracts
{
    public interface IBonusGameStorage
    {
        bool HasBonusGames { get; }

        BonusGameData DequeueBonusGameData();
    }
}
