/*
 * Drives the scratch-card mini-game against the server. It starts the bonus and replays restored
 * picks. It then sends each scene selection as a bonus action until the server reports CLOSED,
 * credits the balance and builds the result. The scene must register itself before Start is
 * called, and Start hands the scene the final result, or null if any request returns null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.GameNRE.Model;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.Infra.LucyScratchCard;
using NewMinigameEngine.Selections;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard
{
	public class
		LucyScratchCardPromotionMiniGameResult
	{
		public double TotalWin;
		public double TotalBet;
		public int Multiplier;
	}

	public class LucyScratchCardPromotionMiniGame
	{
		private readonly LucyScratchCardPromotionMiniGameRequestor _requestor;
		private readonly bool _isRestore;
		private readonly IBalance _balance;
		
		/// <summary>
		/// Indexed by the server's 1-based levelAmount minus one: level 3 gives index 2 and
		/// multiplier 5, so a win of 50 reports a TotalBet of 50 / 5 = 10.
		/// </summary>
		private readonly int[] _multipliers = new int[]{3,4,5,6,7,77,777};

		private ILucyScratchCardPromotionMiniGameScene _scene;

		public LucyScratchCardPromotionMiniGame(LucyScratchCardPromotionMiniGameRequestor requestor, 
			bool isRestore, IBalance balance)
		{
			_requestor = requestor;
			_isRestore = isRestore;
			_balance = balance;
		}

		public void RegisterScene(ILucyScratchCardPromotionMiniGameScene scene)
		{
			this._scene = scene;
		}

		public async void Start()
		{
			var result = await WaitWorResult();
			_scene.Clouse(result);
		}

		private async Task<LucyScratchCardPromotionMiniGameResult> WaitWorResult()
		{
			// A null start response ends the game with a null result.
			var startResult = await _requestor.StartBonusGameRequest(-1);
			if (startResult == null)
				return null;
			
			if(startResult.GetState() == BonusState.Restored)
			{
				// Restored choices and icons arrive 1-based and are shifted to 0-based before the
				// scene replays them.
				var RESTORE_CHOISES = (startResult.additionalValues["RESTORE_CHOISES"] as object[]).Select(o => Convert.ToInt32(o) - 1);
				var RESTORE_ICONS = (startResult.additionalValues["RESTORE_ICONS"] as object[]).Select(o => Convert.ToInt32(o) - 1);
				await _scene.ShowRestore(RESTORE_CHOISES, RESTORE_ICONS);
			}
			
			while (true)
			{
				var selectionResult = await _scene.Selection.SelectionResult();
				
				var bonusResponse = selectionResult.SelectedIndex;
				var actionResult = await _requestor.BonusActionRequest(bonusResponse);
				
				if (actionResult == null)
					return null;
				
				var levelAmount = Convert.ToInt32(actionResult.levelAmount) - 1;

				// Selection index 0 reveals no tile; index k is shown as tile k - 1, and the last
				// flag is true only for level index 6.
				if (bonusResponse > 0)
				{
					await _scene.ShowResult(bonusResponse - 1, levelAmount, (levelAmount > 5));
				}
				
				if(actionResult.bonusState == "CLOSED")
				{
					// Wins below 0.01 are not credited; larger ones raise the real balance
					// silently here, so the component only reports the amount.
					if (!actionResult.totalWin.IsInsignificant(0.01))
					{
						_balance.SetRealBalanceSilent(_balance.RealBalance + actionResult.totalWin, actionResult.totalWin);
					}
					
					// Server values are shifted to 0-based; the level flag is true for indexes 5
					// and 6, and the last flag marks a close reached through selection 0.
					await _scene.ShowWin(actionResult.values.Select(x => x - 1), levelAmount, (levelAmount > 4), (bonusResponse == 0));
					
					var result = new LucyScratchCardPromotionMiniGameResult
					{
						TotalWin = actionResult.totalWin,
						TotalBet = (actionResult.totalWin/_multipliers[levelAmount]),
						Multiplier = _multipliers[levelAmount]
					};

					return result;
				}
			}
		}
	}
}
