/*
 * Topic name string for the adventures event bus.
 */
namespace BRITEVEX.Adventures.API.EventBus
{
    public static class AdventuresEventBusTopics
    {
        public const string Adventures = "SM.Adventures";
    }
}
