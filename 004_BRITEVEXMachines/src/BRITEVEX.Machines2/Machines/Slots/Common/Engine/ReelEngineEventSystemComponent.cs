/*
 * Connects the base event system component to GameEnvironment.ReelEngine. It subscribes to slot
 * stop, reel start and reel stop events in OnStart and removes those subscriptions in OnStop. Each
 * handler only forwards to the matching protected method of the base class, which updates the
 * state and raises the public event.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.EventSystem
{
    public class ReelEngineEventSystemComponent : BaseEngineEventSystemComponent
    {
        protected override void OnStart()
        {
            base.OnStart();
            GameEnvironment.ReelEngine.SlotsStoped += ReelEngineOnSlotsStoped;
            GameEnvironment.ReelEngine.ReelStarting += ReelEngineOnReelStarting;
            GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStopped;
        }

        protected override void OnStop()
        {
            // The base stop runs before unsubscribing, so engine events that arrive in between
            // still reach the handlers.
            base.OnStop();
            GameEnvironment.ReelEngine.SlotsStoped -= ReelEngineOnSlotsStoped;
            GameEnvironment.ReelEngine.ReelStarting -= ReelEngineOnReelStarting;
            GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStopped;
        }

        private void ReelEngineOnSlotsStoped()
        {
            OnSlotStop();
        }

        private void ReelEngineOnReelStarting(int reel)
        {
            OnReelStarting(reel);
        }

        private void ReelEngineOnReelStopped(int reel)
        {
            OnReelStopped(reel);
        }
    }
}
