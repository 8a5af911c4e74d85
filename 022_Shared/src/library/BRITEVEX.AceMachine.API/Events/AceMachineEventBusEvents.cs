/*
 * Event names for the ace machine event bus, written as literals.
 */
namespace BRITEVEX.AceMachine.API.Events
{
	public static class AceMachineEventBusEvents
	{
		public const string OpenAceMachine = "OpenAceMachine";
		public const string GetAceMachineBalance = "GetAceMachineBalance";
	}
}
