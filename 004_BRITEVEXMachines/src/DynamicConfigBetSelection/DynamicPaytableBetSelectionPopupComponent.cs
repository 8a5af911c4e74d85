/*
 * Answers the request to open the bet-choice popup. It refreshes the bet range, then either sends
 * a buy-coins event when the displayed balance is below the minimum total bet or calls
 * ProcessShowPopup. CreateAndInitializePopup converts the server paytable into per-icon ratios of
 * prize to minimum total bet. It passes those ratios, together with the bet range data, to
 * DynamicPaytableBetSelectionPopup.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.View;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.GameNRE;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.UserBonuses.API.Model;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
	public class DynamicPaytableBetSelectionPopupComponent : DefaultBetSelectionPopupComponent
	{
		/// <summary>
		/// Must be assigned before CreateAndInitializePopup runs, which throws when it is null.
		/// </summary>
		public BetSelectionSettings Settings;
        
		public DynamicPaytableBetSelectionPopupComponent(IOverlayFactory loadingOverlayFactory, BetManager betManager, 
			BetCalculator betCalculator, IBalanceProvider balanceProvider, IBetRange betRange) : 
			base(loadingOverlayFactory, betCalculator, betManager, balanceProvider, betRange)
		{

		}

		protected override bool HandleEvent(IEvent e)
		{
			if (SimpleEventWithId.IsSimpleEvent(e, "ShowStartBetChoosePopupEvent"))
			{
				BetRange.Update();
				// Both branches return true, so the base never receives this event.
				if (ShowBuyCoinsPopup())
				{
					return true;
				}
				ProcessShowPopup();
				return true;
			}
			return base.HandleEvent(e);
		}

		private bool ShowBuyCoinsPopup()
		{
			if (BalanceProvider.Balance.DisplayBalance < BetManager.MinTotalBet)
			{
				DispatchBubblingEvent(new SimpleEventWithId("ShowBuyCoinsPopupEvent"));
				return true;
			}
			return false;
		}

		protected override DefaultBetSelectionPopup CreateAndInitializePopup()
		{
			if (Settings == null)
			{
				throw new System.NullReferenceException($"{nameof(Settings)} can't be 'NULL'");
			}
			
			var payTable = GetIconsPayTable(BetManager.MinTotalBet, StartGameResponse.PayTable);
			var data = GetBetRangeData();

			// SetPopupContext has to come before StartAnimation in this chain, because
			// StartAnimation throws without a context.
			return MachinesUIFactory
				.CreateAndInitialize<DynamicPaytableBetSelectionPopup>(@"slot/popups/chooseBet/scene.object", ContentSystem.Scenes.SceneVersion.ActualVersion)
				.SetSettings(Settings)
				.SetPopupContext(new BetSelectionPopupStateContext())
				.StartAnimation(data, payTable);
		}

		/// <summary>
		/// Keys run from 0 to n-1 in server order, which is the range the popup's UpdateText walks.
		/// Example: prizes [50, 200] with a minimum total bet of 100 give [0.5, 2].
		/// </summary>
		protected virtual Dictionary<int, double[]> GetIconsPayTable(double minTotalBet, NrePayTable[] responsPayTable)
		{
			var iconsCoins = new Dictionary<int, double[]>();
			for (var iconIndex = 0; iconIndex < responsPayTable.Length; iconIndex++)
			{
				var coins = new double[responsPayTable[iconIndex].prizes.Length];
				for (var count = 0; count < responsPayTable[iconIndex].prizes.Length; count++)
				{
					coins[count] = GetIconCoinsValue(iconIndex, count, minTotalBet, responsPayTable);
				}
				iconsCoins[iconIndex] = coins;
			}
			return iconsCoins;
		}

		protected static double GetIconCoinsValue(int iconIndex, int count, double minTotalBet, NrePayTable[] responsPayTable)
		{
			// This is double division, so a minimum total bet of zero yields Infinity or NaN
			// instead of throwing.
			return responsPayTable[iconIndex].prizes[count] / minTotalBet;
		}
	}
}
