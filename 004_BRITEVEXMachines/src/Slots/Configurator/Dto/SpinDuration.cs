using Evtero.JSON;

namespace BRITEVEX.Machines.Slots.Config.Dto
{
    public class SpinDuration
    {
        [JSONValue(Name = "spinStartDelay")]
        public int spinStartDelay;
        [JSONValue(Name = "spinStopDelay")]
        public int spinStopDelay;
        [JSONValue(Name = "startSwingDuration")]
        public int startSwingDuration;
        [JSONValue(Name = "accelerationDuration")]
        public int accelerationDuration;
        [JSONValue(Name = "continueDuration")]
        public int continueDuration;
        // The icon reels' stop bounce (IconReelIconsSceneObject's deceleration); JSON name chosen: no file of the first
        // commit gives it.
        [JSONValue(Name = "bounceDuration")]
        public int bounceDuration;
    }
}
