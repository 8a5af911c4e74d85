/*
 * Event name constants; nameof makes each value equal to its own field name.
 */
namespace BRITEVEX.TrophyMachine.API.Events
{
    public static class TrophyMachineEventBusEvents
    {
        public const string OpenTrophyMachine = nameof(OpenTrophyMachine);
        public const string GetTrophyMachineBalance = nameof(GetTrophyMachineBalance);
    }
}
