/*
 * Callbacks for icon reel state changes: per reel-and-line cell, or for the slot state alone.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconReels
{
    public delegate void IconReelStateChangedDelegate(int reelIndex, int lineIndex, IconReelSlotState newState);

    public delegate void IconReelSlotStateChangedDelegate(IconReelSlotState newState);
}
