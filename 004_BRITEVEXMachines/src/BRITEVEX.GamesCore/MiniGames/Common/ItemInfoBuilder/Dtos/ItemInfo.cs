/*
 * Immutable value holding one item's id, win or lose state, amount and whether the player selected
 * it.
 */
namespace BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos
{
    public struct ItemInfo
    {
        public readonly int Id;
        public readonly ItemInfoState ItemState;
        public readonly long Value;
        public readonly bool Selected;

        public ItemInfo(int id, ItemInfoState itemState, long value, bool selected)
        {
            Id = id;
            ItemState = itemState;
            Value = value;
            Selected = selected;
        }
    }
}
