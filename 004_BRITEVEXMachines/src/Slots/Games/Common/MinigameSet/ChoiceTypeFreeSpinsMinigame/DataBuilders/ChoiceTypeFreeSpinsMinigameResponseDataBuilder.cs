/*
 * Turns the server's reply to a free-spins choice into a click DTO. The reply's Choose value
 * indexes ScatterFeatures. The chosen feature's free-spin count supplies the free-spin
 * modification, and it is also passed as the DTO's win amount. All offered features are copied
 * into items in their original order.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.ChoiceTypeFreeSpinsMinigame.DataBuilders
{
    public class ChoiceTypeFreeSpinsMinigameResponseDataBuilder : IPickerMinigameResponseDataBuilder
    {
        public PickerClickMinigameDto CreateDto(SpinResponseEx currentSpinResponse, SpinMiniGameWinResponse miniGameClickResponse)
        {
            // Choose must be a valid index into ScatterFeatures, or the next line throws.
            var choice = miniGameClickResponse.Choose;
            var freeSpinsAmount = miniGameClickResponse.ScatterFeatures[choice].FreeSpins;

            // Only ModifyFreeSpinData is set. It combines the chosen count with the reply's
            // free-spin mode id and initial win amount.
            var modifyDto = new ModifyResponseDto
                            {
                                ModifyFreeSpinData = new ModifyFreeSpin(freeSpinsAmount,
                                                                        miniGameClickResponse.FreeSpinModeId,
                                                                        miniGameClickResponse.
                                                                            InitialFsWinAmount,
                                                                        0,
                                                                        0)
                            };

            // One item per scatter feature. For example, three features with 5, 10 and 15 spins
            // give items at indexes 0, 1 and 2 with those counts.
            var choiceTypeFreeSpinsItems = new ChoiceTypeFreeSpinsItem[miniGameClickResponse.ScatterFeatures.Length];
            for (int i = 0; i < choiceTypeFreeSpinsItems.Length; i++)
            {
                choiceTypeFreeSpinsItems[i] = new ChoiceTypeFreeSpinsItem(miniGameClickResponse.ScatterFeatures[i].Id, miniGameClickResponse.ScatterFeatures[i].FreeSpins);
            }

            // The free-spin count of the choice doubles as the win amount.
            var dto = new ChoiceTypeFreeSpinsPickerClickMinigameDto(choice, freeSpinsAmount,
                                                                    miniGameClickResponse.WinType, modifyDto, choiceTypeFreeSpinsItems);
            return dto;
        }

        public void Initialize(IPickerMinigameDataInitializeContext context)
        {
        }
    }
}
