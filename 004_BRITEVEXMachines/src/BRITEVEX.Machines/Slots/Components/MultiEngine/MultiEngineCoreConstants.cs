/*
 * Shared multi-engine constants: a marker id for empty icon cells, format templates that take one
 * index, and fixed node and event names.
 */
namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public static class MultiEngineConstants
    {
        public const int EmptyIconId = -1;
        
        /// <summary>
        /// Each template takes one argument. For example, string.Format(SlotStartTemplate, 2) gives
        /// "slot_start_2", and the end and holder templates work the same way.
        /// </summary>
        public const string SlotStartTemplate = "slot_start_{0}";
        public const string SlotEndTemplate = "slot_end_{0}";
        public const string IconsHolderTemplate = "icons_holder_{0}";
        public const string AnimIconsHolderTemplate = "anim_icons_holder_{0}";
        
        public const string ProcessMultiEngineNext = "ProcessMultiEngineNext";
        
        public const string ReelsId = "reels";
        /// <summary>
        /// Formatting with 0 gives "gamefield_0". ReelsId is a fixed name and needs no argument.
        /// </summary>
        public const string GameFieldPattern = "gamefield_{0}";
    }
}
