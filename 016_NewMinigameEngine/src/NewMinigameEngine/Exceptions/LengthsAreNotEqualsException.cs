/*
 * Thrown by the helpers when paired collections differ in element count.
 */
namespace NewMinigameEngine.Exceptions
{
	public class LengthsAreNotEqualsException:MiniGameEngineException
	{
		public LengthsAreNotEqualsException()
		{
			
		}
	}
}
