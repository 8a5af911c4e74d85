using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines
{
	public class OreBetManager : BetManager
	{
		public OreBetManager(GameSession gameSession)
			: base(gameSession)
		{
		}

		protected override void OnInitialize(StartGameResponseEx response)
		{
			var oreResponse = response.AsOre();

			BetsFeatures = oreResponse.bets_info
				.OrderBy(b => b.Value.level_id)
				.ThenBy(b => b.Value.value)
				.Select(b => new Bet
				{
					Id = b.Value.id,
					LevelId = b.Value.level_id,
					Value = b.Value.value
				}).ToArray();

			Lines = Enumerable.Range(1, oreResponse.lines_count).ToArray();
			CurrentLinesIndex = GetLineIdx(oreResponse.user_bet.lines_count);

			CurrentBetIndex = BetsFeatures.Select((b, i) => new { Feature = b, Index = i })
				.Where(f => f.Feature.Id == oreResponse.user_bet.bet.id)
				.Select(f => f.Index)
				.FirstOrDefault();

			// A single multiplier of 1 keeps the total bet equal to bet × lines.
			MultipliersFeatures = new[] { new Multiplier { Id = 1, Value = 1 } };
			CurrentMultiplierIndex = 0;
		}
	}
}
