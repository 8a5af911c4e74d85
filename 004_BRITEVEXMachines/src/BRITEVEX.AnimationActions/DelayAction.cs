/*
 * Interval action that only waits: its Update reports done once the elapsed time reaches the
 * duration given at construction.
 */
namespace BRITEVEX.AnimationActions
{
    public class DelayAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        public DelayAction(float duration)
        {
            Duration = duration;
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            return elapsedtime >= Duration;
        }
    }
}
