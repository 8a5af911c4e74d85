/*
 * Builds bet and multiplier options from the gameFeatures returned by AsNre and sets lines to
 * 1..linesCount. It also restores the line count, bet and multiplier from the last spin result.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines
{
	public partial class NreBetManager : BetManager
	{
		public NreBetManager(GameSession gameSession) : base(gameSession)
		{
		}

		protected override void OnInitialize(StartGameResponseEx response)
		{
			var nreResponse = response.AsNre();

			// Ordering by levelId first keeps the arrays in the order BetManager's level-cap scan
			// expects.
			BetsFeatures = nreResponse.gameFeatures.Where(f => f.type.Equals("BET"))
				.OrderBy(f => f.levelId)
				.ThenBy(f => f.value)
				.Select(f => new Bet
				{
					Id = f.id,
					LevelId = f.levelId,
					Value = f.value
				}).ToArray();

			// The (int) cast drops any fractional part of a multiplier value.
			MultipliersFeatures = nreResponse.gameFeatures.Where(f => f.type.Equals("MULTIPLIER"))
				.OrderBy(f => f.levelId)
				.ThenBy(f => f.value)
				.Select(f => new Multiplier
				{
					Id = f.id,
					LevelId = f.levelId,
					Value = (int)f.value
				}).ToArray();

			Lines = Enumerable.Range(1, nreResponse.linesCount).ToArray();
			CurrentLinesIndex = GetLineIdx(nreResponse.lastSpinResult.linesCount);

			// FirstOrDefault gives 0 when the last spin's id isn't in the list, falling back to
			// the first bet.
			CurrentBetIndex = BetsFeatures.Select((f, i) => new { Feature = f, Index = i })
				.Where(f => f.Feature.Id == nreResponse.lastSpinResult.bet.id)
				.Select(f => f.Index)
				.FirstOrDefault();

			CurrentMultiplierIndex = MultipliersFeatures.Select((f, i) => new { Feature = f, Index = i })
				.Where(f => f.Feature.Id == nreResponse.lastSpinResult.betMultiplier.id)
				.Select(f => f.Index)
				.FirstOrDefault();
		}
	}
}
