/*
 * Implements IMegaBonusApi with fixed answers that complete at once through Task.FromResult, with
 * no request made. Collect reports the session's current balance with a zero bonus value. Spin
 * returns constant amounts, where the total of 150 equals 100 plus 50. GetMegaBonus returns a
 * multiplier of 1 and fifteen segment values keyed "0" to "14".
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Arena.MegaBonus
{
	public class FakeMegaBonusApi : IMegaBonusApi
	{
		private readonly GameSession _gameSession;

		public FakeMegaBonusApi(GameSession gameSession)
		{
			_gameSession = gameSession;
		}

		public Task<CollectMegaBonusResponse> CollectMegaBonus(bool isPageLiked, long bonusId, BonusType bonusType)
		{
			// Balance is read from the game session at call time, so it follows any change made to
			// the session.
			return Task.FromResult(new CollectMegaBonusResponse { balance = _gameSession.Balance, bonusValue = 0 });
		}

		public Task<SpinMegaBonusResponse> SpinMegaBonus(BonusType bonusType)
		{
			return Task.FromResult(new SpinMegaBonusResponse { megaBonusAmount = 100, likeBonusAmount = 50, totalAmount = 150, winId = 3 });
		}

		public Task<MegaBonusValuesResponse> GetMegaBonus(BonusType bonusType)
		{
			// The highest segment value, 5000, appears under both "4" and "11".
			return Task.FromResult(new MegaBonusValuesResponse
			{
				bonusMultiplier = 1,
				friendsCount = 10,
				segments = new Dictionary<string, double>
				{
					{ "0", 250 },
					{ "1", 400 },
					{ "2", 600 },
					{ "3", 1000 },
					{ "4", 5000 },
					{ "5", 400 },
					{ "6", 600 },
					{ "7", 1500 },
					{ "8", 300 },
					{ "9", 500 },
					{ "10", 700 },
					{ "11", 5000 },
					{ "12", 300 },
					{ "13", 500 },
					{ "14", 800 }
				}
			});
		}
	}
}
