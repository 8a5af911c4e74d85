/*
 * Converts Nre spin responses into SpinResponseEx. InitSpinRespone fills every field that comes
 * from a spin result and is also called by the start-game provider for the last spin of a started
 * game. The provider remembers the previous spin result, which decides whether free spins are
 * flagged as beginning and feeds the progressive delta. Responses of one game must therefore pass
 * through one instance in the order received.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Networking.Providers
{
	using Bet = BRITEVEX.Machines.Networking.Model.Bet;
	internal class NreSpinResponseProvider : IProvider<NreSpinResponse, SpinResponseEx>
	{
		/// <summary>
		/// Last result passed to InitSpinRespone, null until the first call and replaced at the end
		/// of each call.
		/// </summary>
		private NreSpinResult _previousResponse;

		public SpinResponseEx ConvertObject(NreSpinResponse response)
		{
			var resp = new SpinResponseEx();
			InitSpinRespone(resp, response.spinResult);
			resp.ShareTokens = new BRITEVEX.GameSharing.API.Model.ShareTokenProvider(response.sharedTokens);
			// Always created, so when userStatus or userLevel is missing the matching fields stay
			// 0 instead of UserStatus being null.
			resp.UserStatus = new UserStatus();
			if (response.userStatus != null)
			{
				resp.UserStatus.Balance = response.userStatus.balanceInCoins;
				resp.UserStatus.Experience = response.userStatus.experience;
				resp.UserStatus.PiggyBankBalance = response.userStatus.piggyBankBalance;
			}
			if (response.userLevel != null)
			{
				resp.UserStatus.Level = response.userLevel.level;
				resp.UserStatus.NextLevelExperience = response.userLevel.nextLevelExperience;
				resp.UserStatus.PrevLevelExperience = response.userLevel.prevLevelExperience;
			}

			if (response.rewards != null)
			{
				resp.LevelUpRewards = new Rewards
				{
					Coins = response.rewards.rewardCointAmount,
					MaxBet = response.rewards.maxBetValue,
					MaxMegaBonus = response.rewards.maxMegaBonus,
					SpecialBonus = response.rewards.specialBonusAmount,
					TrsPoints = response.rewards.trSocialPointsForLevelUp,
				};
			}

			resp.IsForcedInApp = response.isForcedInApp;

			resp.WinType = ProviderHelper.GetWinType(response.winType);

			resp.RawResponse = response;

			return resp;
		}

		/// <summary>
		/// Expects result, result.bet and result.betMultiplier to be non-null, since they are
		/// dereferenced; every comparison with _previousResponse happens before it is overwritten
		/// on the last line.
		/// </summary>
		public void InitSpinRespone(SpinResponseEx resp, NreSpinResult result)
		{
			resp.ViewReels = ProviderHelper.FlipReels(result.viewReels);
			resp.WinLines = new List<Line>();
			if (result.winLines != null)
				foreach (var windata in result.winLines)
				{
					Line line = new Line
					{
						LineIndex = windata.lineId,
						IconsIndexes = windata.icons.ToList(),
						WinAmount = windata.winAmount,
						IsBonus = windata.bonus,
						IsScatter = windata.scatter
					};
					resp.WinLines.Add(line);
				}

			var isCollapsingScatter = result.scatterType == "FREE_SPINS" || result.scatterType == "FREE_SPINS_WITH_PROGRESSIVE" ||
									  result.scatterType == "INCREASE_FREE_SPINS_WITHOUT_WIN";

			resp.IsBonus = result.bonus;
			// && binds tighter than ||, so the flag is set when the spin has a scatter whose type
			// is not one of the three free-spin types, or whenever IsProgressiveScatter holds;
			// e.g. a scatter of type FREE_SPINS gives false unless the progressive check passes.
			resp.IsScatter = result.scatter && (!isCollapsingScatter || result.scatterType == "MINI_GAME") || IsProgressiveScatter(result);
			resp.BonusChoosenRoom = result.bonusChoosenRoom;
			resp.RespinCount = result.reSpinCount;
			resp.RestoredIconsIndexes = result.restoredIconsIndexes;
			resp.TotalFreeSpins = result.totalFreeSpins;
			resp.TotalGiftFreeSpins = result.giftFreeSpins;
			resp.GiftFreeSpins = result.giftFreeSpins;
			resp.WinAmount = result.winAmount;
			resp.FreeSpinsAmount = result.freeSpinsAmount;
			resp.InitialFsWinAmount = result.initialFsWinAmount;

			// True only when every free spin is a gift, e.g. freeSpins 5 and giftFreeSpins 5; 0
			// and 0 gives false.
			var isGiftFs = result.freeSpins == result.giftFreeSpins && result.giftFreeSpins > 0;

			// Default, kept when there is no previous result, or when the current spin is not a
			// gift case and the previous spin was not collapsing: free spins begin on a scatter of
			// a free-spin type.
			bool isFsBeginCheck = result.scatter && isCollapsingScatter;
			if (_previousResponse != null )
			{
				if (isGiftFs)
				{
					isFsBeginCheck = _previousResponse.giftFreeSpins < _previousResponse.freeSpins;
				}
				else if (_previousResponse.collapsing)
				{
					// Examples: previous 2 free spins, all gifts, and now 10 free spins gives true
					// by the first rule; previous 5 with 0 gifts, now 8 with 0 gifts gives true by
					// the second.
					isFsBeginCheck =
						_previousResponse.freeSpins - _previousResponse.giftFreeSpins == 0 && result.freeSpins > 0			// unlimited fs started during last spin fs
						|| _previousResponse.giftFreeSpins == result.giftFreeSpins && result.freeSpins > _previousResponse.freeSpins;	// limited fs "retrigger"
				}
			}

			resp.FreeSpins = new FreeSpin
			{
				Count = result.freeSpins,
				IsBegin = isFsBeginCheck,
				IsGift = isGiftFs,
			};
			resp.Bet = new Bet
			{
				Lines = result.linesCount,
				BetId = result.bet.id,
				BetValue = result.bet.value,
				MultiplierId = result.betMultiplier.id,
				MultiplierValue = (int)result.betMultiplier.value
			};
			resp.SuperStacks = result.superStacks;
			resp.LastScatterChoose = result.lastScatterChoose;
			resp.FreeSpinsMultiplier = result.freeSpinsMultiplier;
			resp.IncreasingFreeSpinMultiplier = result.increasingFreeSpinMultiplier;
			resp.ScatterType = result.scatterType;
			resp.PayingScatterType = result.payingScatterType;
			resp.MinigameId = result.minigameId;
			resp.MinigamePoolSize = result.minigamePoolSize;
			resp.IsCollapsing = result.collapsing;
			resp.CollapsingWinAmount = result.collapsingWinAmount;
			resp.PreviousCollapsedIcons = result.previousCollapsedIcons;
			resp.FreeSpinModeId = result.freeSpinModeId;
			resp.SurpriseType = result.surpriseType;
			resp.ProgressiveStates = result.progressiveStates;
			// Receives null as the previous states on the first call.
			resp.DynamicIntProgressive = new DynamicIntProgressive(result.progressiveStates, _previousResponse?.progressiveStates);
			resp.RandomWilds = result.randomWilds;
			resp.WildIconInfo = result.wildIconInfo;
			// Null arrays become empty ones so the FreeSpinsWon sum below and consumers can
			// enumerate them.
			resp.FeaturesTrigger = result.features ?? new NreFeaturesTrigger[0];
			resp.FeatureStates = result.featureStates ?? new NreFeatureState[0];
			// Sums every value of the free-spin triggers, converting each with Convert.ToInt32;
			// e.g. values [3] and [2, 5] give 10.
			resp.FreeSpinsWon = resp.FeaturesTrigger.Where(f => f.WinType == FeaturesType.FreeSpins && f.Values != null).SelectMany(f => f.Values).Sum(v => System.Convert.ToInt32(v));
			resp.RandomFreeSpins = result.randomFreeSpins;
			resp.Scatter = result.scatter;
			resp.InitialReSpinWinAmount = result.initialReSpinWinAmount;
			// One entry per visible icon of the flipped reels, with reel r, row l and a position
			// counted row by row; with 5 reels, row 1 of reel 2 gets position 1 * 5 + 2 = 7.
			resp.Icons = resp.ViewReels.SelectMany((reel, r) => reel.Select((icon, l) => new ReelLinePositionIconInfo(r, l, l * resp.ViewReels.Count + r, icon))).ToList();

			_previousResponse = result;
		}

		/// <summary>
		/// True only when the first active progressive state has a START_MINI_GAME checkpoint, its
		/// progress equals its size, and the spin is mini game 3 of type MINI_GAME; no states or no
		/// active state gives false.
		/// </summary>
		private bool IsProgressiveScatter(NreSpinResult result)
		{
			if (result.progressiveStates == null || result.progressiveStates.Length == 0)
			{
				return false;
			}

			if (result.progressiveStates.All(p => !p.isActive))
			{
				return false;
			}

			var activeProgressiveState = result.progressiveStates.First(p => p.isActive);
			if (activeProgressiveState.checkpoints == null || activeProgressiveState.checkpoints.Length == 0)
			{
				return false;
			}

			return activeProgressiveState.checkpoints.Any(p => p.winType == "START_MINI_GAME")
				   && activeProgressiveState.currentProgress == activeProgressiveState.progressiveSize
				   && result.scatterType == "MINI_GAME"
				   && result.minigameId == 3; // Currently designed only for MG_0003_B_SF3_Thunder
		}
	}
}
