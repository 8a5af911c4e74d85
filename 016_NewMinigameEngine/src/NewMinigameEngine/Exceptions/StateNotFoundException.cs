/*
 * Thrown by StateHelpers.ToState when no state has the requested id.
 */
namespace NewMinigameEngine.Exceptions
{
	public class StateNotFoundException:MiniGameEngineException
	{
		public StateNotFoundException(string message)
			: base(message)
		{
		}
	}
}
