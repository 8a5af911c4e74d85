namespace BRITEVEX.Machines.MiniGames.MiniGame17
{
	using NewMinigameEngine.Core;

	/// <summary>
	/// AuctionDto.
	/// </summary>
	public class AuctionDto : DtoBase
	{
		/// <summary>
		/// SelectedIndex.
		/// </summary>
		public int SelectedIndex;
	}
}
