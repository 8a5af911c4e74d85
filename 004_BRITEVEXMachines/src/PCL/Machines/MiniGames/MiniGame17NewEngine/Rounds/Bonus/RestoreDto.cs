namespace BRITEVEX.Machines.MiniGames.MiniGame17
{
	using NewMinigameEngine.Core;

	/// <summary>
	/// RestoreDto.
	/// </summary>
	public class RestoreDto : DtoBase
	{
		/// <summary>
		/// Attempts.
		/// </summary>
		public int[] Sections;

		/// <summary>
		/// TotalAttempts.
		/// </summary>
		public int TotalAttempts;

		/// <summary>
		/// Array of values.
		/// </summary>
		public int[] Values;
	}
}
