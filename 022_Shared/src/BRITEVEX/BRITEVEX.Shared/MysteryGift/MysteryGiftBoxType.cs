/*
 * Mystery gift box kinds: Normal 0, Jackpot 1, Multiplier 2.
 */
namespace BRITEVEX.Shared.MysteryGift
{
    public enum MysteryGiftBoxType
    {
        Normal,
        Jackpot,
        Multiplier
    }
}
