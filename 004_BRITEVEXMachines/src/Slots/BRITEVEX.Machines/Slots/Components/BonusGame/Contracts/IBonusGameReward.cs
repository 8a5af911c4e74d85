/*
 * Applies the reward for one bonus game from its data.
 */
using BonusGame.Api.Model.Dto;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Contracts
{
    public interface IBonusGameReward
    {
        void DoReward(BonusGameData bonusGameData);
    }
}
