/*
 * A click result that also carries every free-spins option the server offered, next to the base
 * win data.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.ChoiceTypeFreeSpinsMinigame
{
    public class ChoiceTypeFreeSpinsPickerClickMinigameDto : PickerClickMinigameDto
    {
        public ChoiceTypeFreeSpinsItem[] ChoiceTypeFreeSpinsItems;

        /// <summary>
        /// The index comes first here but is passed last to the base constructor, where it becomes
        /// SelectedItemIndex.
        /// </summary>
        public ChoiceTypeFreeSpinsPickerClickMinigameDto(
            int index, double winAmount, WinType winType,
            ModifyResponseDto modifyResponseDto, ChoiceTypeFreeSpinsItem[] choiceTypeFreeSpinsItems)
            : base(winAmount, winType, modifyResponseDto, index)
        {
            ChoiceTypeFreeSpinsItems = choiceTypeFreeSpinsItems;
        }
    }
}
