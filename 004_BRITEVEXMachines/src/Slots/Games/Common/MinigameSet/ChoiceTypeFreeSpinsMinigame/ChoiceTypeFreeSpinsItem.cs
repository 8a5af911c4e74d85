/*
 * Pairs a choice's id with its free-spin count; both are fixed once the item is constructed.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.ChoiceTypeFreeSpinsMinigame
{
    public class ChoiceTypeFreeSpinsItem
    {
        public ChoiceTypeFreeSpinsItem(int id, int freeSpinsAmount)
        {
            Id = id;
            FreeSpinsAmount = freeSpinsAmount;
        }

        public int Id { get; private set; }

        public int FreeSpinsAmount { get; private set; }
    }
}
