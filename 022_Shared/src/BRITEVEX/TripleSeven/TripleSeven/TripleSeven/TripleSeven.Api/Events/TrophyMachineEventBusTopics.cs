/*
 * Holds the event bus topic name for the trophy machine.
 */
namespace BRITEVEX.TrophyMachine.API.Events
{
    public static class TrophyMachineEventBusTopics
    {
        public const string TrophyMachine = "SM.TrophyMachine";
    }
}
