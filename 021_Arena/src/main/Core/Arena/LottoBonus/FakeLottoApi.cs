/*
 * Answers lotto bonus calls locally, with no network. SpinBonus builds a response with a fixed
 * bonus value of 1000, a copy of six multipliers and a random selected index, and remembers it.
 * CollectHourlyBonus pays that remembered spin once and then forgets it, so a collect pays only
 * after a spin.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
	public class FakeLottoApi : ILottoBonusApi
	{
		private static readonly List<double> Multipliers = new List<double> { 1, 2, 3, 4, 5, 10 };
		private const double BonusValue = 1000;

		private readonly GameSession _gameSession;
		private readonly Random _random = new Random();
		private SpinBonusResponse _lastSpin;

		public FakeLottoApi(GameSession gameSession)
		{
			_gameSession = gameSession;
		}

		public Task<SpinBonusResponse> SpinBonus(BonusType bonusType)
		{
			_lastSpin = new SpinBonusResponse
			{
				bonusValue = BonusValue,
				multipliersBonusInfo = new SpinBonusResponse.MultipliersBonusInfo
				{
					multipliers = new List<double>(Multipliers),
					selectedIndex = _random.Next(Multipliers.Count)
				}
			};
			return Task.FromResult(_lastSpin);
		}

		public Task<CollectHourlyBonusResponse> CollectHourlyBonus()
		{
			double won = 0;
			if (_lastSpin != null)
			{
				// Example: selectedIndex 5 picks multiplier 10, so won is 10000 and balance is the
				// session balance plus 10000. With no prior spin, won stays 0.
				won = _lastSpin.bonusValue * _lastSpin.multipliersBonusInfo.multipliers[_lastSpin.multipliersBonusInfo.selectedIndex];
				_lastSpin = null;
			}
			return Task.FromResult(new CollectHourlyBonusResponse
			{
				balance = _gameSession.Balance + won,
				bonusValue = won,
				bonusType = BonusType.LottoBonus.ToString()
			});
		}
	}
}
