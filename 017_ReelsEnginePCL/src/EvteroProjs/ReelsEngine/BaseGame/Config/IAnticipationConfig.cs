/*
 * Declares read-only anticipation settings as integers, integer arrays and jagged integer arrays,
 * with no methods; implementers supply every value.
 */
namespace ReelsEngine.BaseGame.Config
{
    public interface IAnticipationConfig
    {
        int AnticipatedSpinSpeed { get; }
        int AcceleratedDuration { get; }
        int[][] AnticipationReels { get; }
        int[] AnticipationIcons { get; }
        int[][] AdditionalAnticipationIcons { get; }
        int[] MinIconsForWin { get; }

        int ContinueDurationAnticipating { get; }
        int ContinueDurationNotAnticipating { get; }
    }
}
