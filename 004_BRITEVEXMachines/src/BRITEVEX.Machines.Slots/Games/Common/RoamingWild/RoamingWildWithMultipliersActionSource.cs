/*
 * Holds the scene ids, state names and lowest valid reel index that the multiplier roaming-wild
 * action source uses to find nodes, switch states and aim wilds that leave the reels.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingWildWithMultipliers
{
    public class RoamingWildWithMultipliersConstants
    {
        public const int LastValidReelPosition = 0;
        public const string SoundShipMoving = "sound_shipMoving";
        public const string RtWildRoamingEffectId = "RT_wild_roamingEffect";
        public const string WildIconRoamingEffectStateId = "wild_roamingEffect";
        public const string WildIconRoamingEffectMultiplierStateId = "wild_roamingEffectMultiplier";
    }
}
