/*
 * Spin activity kinds: free spin, bonus, feature jackpot, machine jackpot, and progressive
 * finished.
 */
namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification
{
    public enum SpinActivities
    {
        IsFreeSpin,
        IsBonus,
        IsFeatureJackpot,
        IsMachineJackpot,
        IsProgressiveFinished
    }
}
