namespace BRITEVEX.Machines.MiniGames.MiniGame17
{
	using BRITEVEX.Machines.MiniGames.Infra;
	using BRITEVEX.Shared.API.Model.GameNRE;

	/// <summary>
	/// IntroConverter.
	/// </summary>
	public class IntroConverter : ServerConverter<AuctionDto>
	{
		/// <summary>
		/// Convert response to dto.
		/// </summary>
		/// <param name="response">Response.</param>
		/// <returns>Auction dto.</returns>
		public override AuctionDto Convert(CommonResponse response)
		{
			return new AuctionDto
			{
				SelectedIndex = response.userSelection,
				Icons = response.icons,
				TotalWin = (int)response.amount,
				LevelAmount = (int)response.levelAmount
			};
		}
	}
}
