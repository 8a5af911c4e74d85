/*
 * Data context for picker minigame data builders: the composite total bet and the configured
 * feature triggers.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameDataInitializeContext
    {
        ICompositeTotalBet CompositeTotalBet { get; }

        NreFeaturesTrigger[] ConfigTriggers { get; }
    }
}
