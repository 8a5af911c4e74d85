/*
 * Creates the click DTO from the current spin response and minigame win response, the same
 * signature as the data builder's CreateClickDto, with its own Initialize.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameResponseDataBuilder
    {
        PickerClickMinigameDto CreateDto(SpinResponseEx currentSpinResponse, SpinMiniGameWinResponse miniGameClickResponse);

        void Initialize(IPickerMinigameDataInitializeContext context);
    }
}
