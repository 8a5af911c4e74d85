using System;
using System.Linq;
using Evtero;
using Newtonsoft.Json.Linq;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Reels;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.FakeReels.Provider;

namespace BRITEVEX.Machines.Slots.Components.FakeReels
{
	/// <summary>
	/// Component for fake reels
	/// </summary>
	[Obsolete("Class is deprecated, please use DefaultFakeReelsIconEnumeratorComponent instead.")]
	public class FakeReelsIconEnumeratorComponent : DefaultFakeReelsIconEnumeratorComponent, IFeatureCore
	{
		#region Fields
		/// <summary>
		/// Set only by InitData; it picks which enumerator CreateIconEnumerator builds.
		/// </summary>
		bool _isConfigInit;
		#endregion

		#region Constructors

		public FakeReelsIconEnumeratorComponent(Game game, PromotionsRepositoryComponent promotionEnabledProvider, IBetRange betRange) : base(game, promotionEnabledProvider, betRange)
		{
		}

		#endregion

		#region Overrides of IconEnumeratorComponent

		/// <summary>
		/// Create icon enumerator
		/// </summary>
		protected override IIconEnumerator CreateIconEnumerator()
		{
			if (_isConfigInit)
			{
				return new SymbolEnumerator(Params.SlotColumns, Params.SlotRows, Params.Symbols, arg => arg);
			}

			// This path is for configs assigned through the Config setter; the view size comes
			// from the reels config provider.
			var viewReelsSize = FakeReelsConfig.ReelsConfigProvider.GetReelSetSize();
			return new DefaultIconEnumerator(viewReelsSize.Width, viewReelsSize.Height);
		}

		/// <summary>
		/// Subscribe to events
		/// </summary>
		protected override void Subscribe()
		{
			var slotState = GameEnvironment.SlotState;

			// Unsubscribe makes the same flag check, so the free-spin handlers are removed only
			// when they were added.
			if (FakeReelsConfig.AvailableReelsMode.HasFlag(ReelsModeType.FreeSpin))
			{
				slotState.StartGeneralFreeSpins += CheckReelStateChange;
				slotState.StopFreeSpins += CheckReelStateChange;
			}

			StateMachine.BeginMakeRequest.ParamedEntering += OnSpin;
			StateMachine.MakeRequest.ParamedEntered += OnResponse;
			GameEnvironment.ReelEngine.SlotsStoped += RestoreFakeReels;
		}

		/// <summary>
		/// Unsubscribe from events
		/// </summary>
		protected override void Unsubscribe()
		{
			var slotState = GameEnvironment.SlotState;

			if (FakeReelsConfig.AvailableReelsMode.HasFlag(ReelsModeType.FreeSpin))
			{
				slotState.StartGeneralFreeSpins -= CheckReelStateChange;
				slotState.StopFreeSpins -= CheckReelStateChange;
			}

			StateMachine.BeginMakeRequest.ParamedEntering -= OnSpin;
			StateMachine.MakeRequest.ParamedEntered -= OnResponse;
			GameEnvironment.ReelEngine.SlotsStoped -= RestoreFakeReels;
		}

		private void CheckReelStateChange(SpinResponseEx response)
		{
			// The free-spin event carries one response, so it is passed as both current and
			// previous, with Spin rules.
			FakeReelsProvider.ChangeFakeReelsToActual(response, response, RulesModeType.Spin);
		}

		#endregion

		/// <summary>
		/// Must run before initialization, since it is the only place here that assigns the config
		/// InitConfig reads. Each of the three keys must be present or the dictionary lookup
		/// throws. LowIconsList must convert to a JArray of int-castable items.
		/// </summary>
		public void InitData(System.Collections.Generic.Dictionary<string, object> data)
		{
			_isConfigInit = true;
			var currentResponseKey = Convert.ToString(data["CurrentResponseKey"]);
			var regularScatterIconIndex = Convert.ToInt32(data["RegularScatterIconIndex"]);
			var lowIconsList = JArray.FromObject(data["LowIconsList"]).Select(jv => (int)jv).ToArray();

			var regularFieldFakeReelsProvider = new DefaultRulesConfigProvider();
			regularFieldFakeReelsProvider.SetConfigInfo(currentResponseKey, regularScatterIconIndex, lowIconsList);

			// Both trailing arguments are null; CreateIconEnumerator here builds the enumerator
			// itself rather than asking the config for a provider.
			Config = new FakeReelsConfig(
				new ReelsConfigProvider(new InvertedReelsOrderRule()),
				regularFieldFakeReelsProvider,
				new Models.Builders.DefaultReelSetBuilder(),
				new RulesChain.Builders.DefaultRulesChainBuilder(),
				ReelsModeType.Regular | ReelsModeType.FreeSpin,
				null,
				null);
		}
	}
}
