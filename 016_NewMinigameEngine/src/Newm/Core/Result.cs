/*
 * Immutable result carrying a single flag, IsShare, fixed at construction.
 */
namespace NewMinigameEngine.Core
{
	public class Result
	{
		public readonly bool IsShare;

		public Result(bool isShare)
		{
			IsShare = isShare;
		}
	}
}
