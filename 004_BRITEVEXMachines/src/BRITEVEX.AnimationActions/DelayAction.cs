namespace BRITEVEX.AnimationActions
{
    /// <summary>
    /// Waits for its duration (in seconds) and is done (the newer interval form: Update answers "done").
    /// Subclasses may end it earlier by their own condition, or with base.Update's answer as the timeout.
    /// </summary>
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
