/*
 * Per-spin activity flags; Reset sets the progressive-finished flag back to false.
 */
namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.CustomEventsHandling
{
    public class SpinActivityDto
    {
        public bool IsProgressiveFinished;
        
        public void Reset()
        {
            IsProgressiveFinished = false;
        }
    }
}
