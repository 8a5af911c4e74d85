/*
 * Empty start data, passed to start animation builders.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto
{
    public class PickerStartMinigameDto
    {
    }
}
