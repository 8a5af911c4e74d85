/*
 * Raises events when a single icon reel's state or the slot state changes.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconReels
{
    public interface IIconReelFeedback
    {
        event IconReelStateChangedDelegate OnReelStateChanged;
        event IconReelSlotStateChangedDelegate OnSlotStateChanged;
    }
}
