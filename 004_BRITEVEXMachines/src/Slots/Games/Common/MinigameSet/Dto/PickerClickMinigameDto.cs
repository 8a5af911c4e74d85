/*
 * Holds the outcome of a picker minigame click: which item was chosen, the win amount and type,
 * and the change to apply to the spin response. All values are fixed at construction.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto
{
    public class PickerClickMinigameDto
    {
        public PickerClickMinigameDto(double winAmount, WinType winType, ModifyResponseDto modifyResponseDto, int selectedItemIndex)
        {
            SelectedItemIndex = selectedItemIndex;
            WinAmount = winAmount;
            WinType = winType;
            ModifyResponseDto = modifyResponseDto;
        }

        /// <summary>
        /// This index resolves against the view holder's Buttons array in the response animation.
        /// </summary>
        public int SelectedItemIndex { get; private set; }

        public double WinAmount { get; private set; }

        public WinType WinType { get; private set; }

        /// <summary>
        /// The component requires this to be non-null and throws otherwise when applying it to the
        /// response.
        /// </summary>
        public ModifyResponseDto ModifyResponseDto { get; private set; }
    }
}
