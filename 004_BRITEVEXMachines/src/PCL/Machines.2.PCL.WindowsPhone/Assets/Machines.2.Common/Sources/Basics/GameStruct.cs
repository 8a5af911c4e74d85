/*
 * Holds fixed content group names, such as the common, loading, slot, slot icon, slot sound and
 * bonus paths, as string constants.
 */
namespace BRITEVEX.Machines
{
    public class GameStruct
    {
        public const string Common = "common";
        public const string Preloader = "loading";
        public const string Slot = "slot";
        public const string SlotIcons = "slot/icons";
        public const string SlotSounds = "slot/sounds";
        public const string Bonus = "bonus";
    }
}
