/*
 * Mystery gift win kinds, numbered from Normal 0 to JokerMultiplier 3.
 */
namespace BRITEVEX.Shared.MysteryGift
{
    public enum MysteryGiftWinType
    {
        Normal,
        Multiplier,
        Joker,
        JokerMultiplier
    }
}
