/*
 * Engine exception type whose only constructor requires a message.
 */
namespace NewMinigameEngine.Exceptions
{
	public class NoResponseException : MiniGameEngineException
	{
		public NoResponseException(string message) : base(message)
		{
		}
	}
}
