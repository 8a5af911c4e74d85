/*
 * Maps an Nre mini-game win response onto the client SpinMiniGameWinResponse, copying the scalar
 * fields, rebuilding each scatter feature and its prizes as client objects, and keeping the server
 * object in RawResponse.
 */
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.GameNRE;
using NreSpinMiniGameWinResponse = BRITEVEX.GameNRE.Model.NreSpinMiniGameWinResponse;

namespace BRITEVEX.Machines.Networking.Providers
{
	internal class NreSpinMiniGameWinResponseProvider : IProvider<NreSpinMiniGameWinResponse, SpinMiniGameWinResponse>
    {
        public SpinMiniGameWinResponse ConvertObject(NreSpinMiniGameWinResponse obj)
        {
            ScatterFeature[] features;
            // A null feature list becomes an empty array so ScatterFeatures can always be
            // enumerated; inside a feature, a null prize list or a null prize win type stays null.
            if (obj.fatures != null)
            {
                features = obj.fatures.Select(feature =>
                    new ScatterFeature
                    {
                        BetMultiplier = feature.betMultiplier,
                        FreeSpins = feature.freeSpins,
                        FreeSpinsMultiplier = feature.freeSpinsMultiplier,
                        Id = feature.id,
                        Bonus = feature.bonus,
                        ProgressiveMultiplier = feature.progressiveMultiplier,
                        Prizes = feature.prizes == null ? null : feature.prizes.Select(prize => new ScatterFeaturePrize
                        {
                            Value = prize.value,
                            WinType = prize.winType == null ? null : new ScatterPrizeWinType { Id = prize.winType.id }
                        }).ToArray()
                    }).ToArray();
            }
            else
            {
                features = new ScatterFeature[0];
            }

            // UserStatus is null when the server sends none, unlike the spin provider which always
            // creates one; WinBetMultiplier is not assigned here, so it stays 0, and
            // InitialFsWinAmount comes from initialFreeSpinsAmount.
            return new SpinMiniGameWinResponse
			{
				RawResponse = obj,
				BonusGameWon = obj.bonusGameWon,
				PossibleWins = obj.possibleWins,
				ScatterFeatures = features,
				WinFreeSpinsCount = obj.winFreeSpinsCount,
				WinFreeSpinsMultiplier = obj.winFreeSpinsMultiplier,
				ProgressiveMultiplier = obj.progressiveMultiplier,
				ProgressivePrizePool = obj.progressivePrizePool,
				TotalFreeSpinCount = obj.totalFreeSpinCount,
				FreeSpinModeId = obj.freeSpinModeId,
				WinType = ProviderHelper.GetWinType(obj.winType),
				Choose = obj.choose,
				InitialFsWinAmount = obj.initialFreeSpinsAmount,
				UserStatus = obj.userStatus == null ? null : new UserStatus
				{
					Balance = obj.userStatus.balanceInCoins,
					Experience = obj.userStatus.experience,
					PiggyBankBalance = obj.userStatus.piggyBankBalance
				},
			};
        }
    }
}
