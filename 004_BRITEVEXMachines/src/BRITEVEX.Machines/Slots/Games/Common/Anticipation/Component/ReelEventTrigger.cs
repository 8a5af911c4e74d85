/*
 * Event that drives a per-reel anticipation step, passed to EachReelAnim: a reel changing
 * direction, or a reel stopping.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component
{
    public enum ReelEventTrigger
    {
        ReelDirectionChange,
        ReelStoped
    }
}
