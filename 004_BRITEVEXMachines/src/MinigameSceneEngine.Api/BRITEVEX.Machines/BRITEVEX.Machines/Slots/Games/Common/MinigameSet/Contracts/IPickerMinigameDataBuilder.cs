/*
 * Builds picker minigame DTOs: a start DTO from the current spin response, and a click DTO from
 * that response plus the minigame win response. Initialize supplies the composite total bet and
 * config triggers.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameDataBuilder
    {
        PickerStartMinigameDto CreateStartDto(SpinResponseEx currentSpinResponse);

        PickerClickMinigameDto CreateClickDto(SpinResponseEx currentSpinResponse, SpinMiniGameWinResponse miniGameClickResponse);

        void Initialize(IPickerMinigameDataInitializeContext context);
    }
}
