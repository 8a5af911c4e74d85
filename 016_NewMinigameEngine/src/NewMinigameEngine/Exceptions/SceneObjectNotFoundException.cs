/*
 * Engine exception derived from MiniGameEngineException; its constructor requires a message.
 */
namespace NewMinigameEngine.Exceptions
{
	public class SceneObjectNotFoundException:MiniGameEngineException
	{
		public SceneObjectNotFoundException(string message)
			: base(message)
		{
		}
	}
}
