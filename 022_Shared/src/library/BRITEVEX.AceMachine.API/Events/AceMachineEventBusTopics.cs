/*
 * Topic name string for the ace machine event bus.
 */
namespace BRITEVEX.AceMachine.API.Events
{
    public static class AceMachineEventBusTopics
    {
        public const string AceMachine = "SM.AceMachine";
    }
}
