/*
 * Start data builder that ignores the spin response and returns a new default
 * PickerStartMinigameDto on each call; Initialize does nothing.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet
{
    public class EmptyMinigameStartDataBuilder : IPickerMinigameStartDataBuilder
    {
        public PickerStartMinigameDto CreateDto(SpinResponseEx currentSpinResponse)
        {
            return new PickerStartMinigameDto();
        }

        public void Initialize(IPickerMinigameDataInitializeContext context)
        {
        }
    }
}
