/*
 * Two string constants for the event bus: an event name, and a topic name with an SM. prefix.
 */
namespace BRITEVEX.RouletteBonusView.API.Events
{
    public static class RouletteBonusViewEventBusEvents
    {
        public const string OpenRouletteBonusView = "OpenRouletteBonusView";
    }

    public static class RouletteBonusViewEventBusTopics
    {
        public const string RouletteBonusView = "SM.RouletteBonusView";
    }
}
