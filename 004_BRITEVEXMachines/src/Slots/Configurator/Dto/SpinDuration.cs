/*
 * JSON-mapped timing values for the phases of a spin. SpinConfig exposes each of them unchanged
 * through its duration properties.
 */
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
        // JSON name chosen
        [JSONValue(Name = "bounceDuration")]
        public int bounceDuration;
    }
}
