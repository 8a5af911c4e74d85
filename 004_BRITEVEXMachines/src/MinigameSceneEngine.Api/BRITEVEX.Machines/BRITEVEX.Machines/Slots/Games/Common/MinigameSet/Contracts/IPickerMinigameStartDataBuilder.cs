/*
 * Creates the start DTO from the current spin response, matching the data builder's
 * CreateStartDto; Initialize supplies the data context.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameStartDataBuilder
    {
        PickerStartMinigameDto CreateDto(SpinResponseEx currentSpinResponse);

        void Initialize(IPickerMinigameDataInitializeContext context);
    }
}
