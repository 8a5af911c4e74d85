/*
 * Static checks that classify a server error code by exact match against one fixed value each. Any
 * other code makes all three return false.
 */
namespace BRITEVEX.Jackpot.API.Model
{
	public static class JackpotErrorRegistry
	{
		/// <summary>
		/// pool is off or really disabled
		/// </summary>
		public static bool JackpotIsTurnedOffError(long errorCode)
		{
			return errorCode == 36003;
		}

		public static bool IsMiniGameNotFoundError(long errorCode)
		{
			return errorCode == 36004;
		}

		public static bool IsMiniGameVersionConflictError(long errorCode)
		{
			return errorCode == 36006;
		}
	}
}
