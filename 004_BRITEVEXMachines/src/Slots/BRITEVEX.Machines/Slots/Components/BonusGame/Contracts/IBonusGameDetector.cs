/*
 * Raises BonusGameDetected with the bonus game data when one is found.
 */
using System;
using BonusGame.Api.Model.Dto;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Contracts
{
    public interface IBonusGameDetector
    {
        event Action<BonusGameData> BonusGameDetected;
    }
}
