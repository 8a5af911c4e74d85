/*
 * Connects a fake-reels provider to the icon enumerator lifecycle and to the spin state machine.
 * On initialize it sets up the config, creates the enumerator from it, builds the provider around
 * that enumerator, applies the start response and init rules, and then pushes the initial reels.
 * While started, entering BeginMakeRequest runs the spin rules and entering MakeRequest runs the
 * response rules. Entering the Stop state restores the fake reels. Each pass is wrapped by virtual
 * before and after hooks that forward to the provider, so subclasses can add work around the
 * correction.
 */
using System;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.Provider;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Reels;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;

namespace BRITEVEX.Machines.Slots.Components.FakeReels
{
	public class DefaultFakeReelsIconEnumeratorComponent : IconEnumeratorComponent
	{
		/// <summary>
		/// When true, OnSpin switches the fake reels to actual with Spin mode, and OnResponse
		/// switches again with Spin mode too. When false, only OnResponse switches them, using
		/// Response mode.
		/// </summary>
		public bool UseChangeFakeReelsOnResponse;

		protected readonly IBetRange BetRange;
		protected readonly Random Random;
		protected readonly IPromotionEnabledProvider PromotionEnabledProvider;

		/// <summary>
		/// Assigned through the Config setter and read first in InitConfig, so it must be set
		/// before initialization or OnInitialize throws NullReferenceException.
		/// </summary>
		protected IFakeReelsConfig FakeReelsConfig;
		/// <summary>
		/// Created in OnInitialize, and every handler below delegates to it, so none of them may
		/// run before initialization.
		/// </summary>
		protected IFakeReelsProvider FakeReelsProvider;

		public DefaultFakeReelsIconEnumeratorComponent(Game game, PromotionsRepositoryComponent promotionEnabledProvider, IBetRange betRange)
		{
			PromotionEnabledProvider = promotionEnabledProvider;
			BetRange = betRange;
			// The game's shared Random is reused, so config rules draw from the same sequence as
			// the rest of the game.
			Random = game.Random;
		}

		public IFakeReelsConfig Config { set { FakeReelsConfig = value; } }

		protected ReelsModelUnit CurrentReelSet { get { return FakeReelsProvider.ReelSet; } }
		protected IRuleData CommonRulesData { get { return FakeReelsProvider.RulesData; } }

		#region Overrides of IconEnumeratorComponent

		protected void InitConfig()
		{
			// Only the first entry of GameConfigs is handed to the config, along with the game
			// params, start response, random source, promotion provider and bet range.
			FakeReelsConfig.Initialize(GameEnvironment.GameConfigs[0], Params, StartGameResponse, Random, PromotionEnabledProvider, BetRange);
		}

		/// <summary>
		/// Initialize component
		/// </summary>
		protected override void OnInitialize()
		{
			InitConfig();
			// The enumerator must be stored before the provider is built, because
			// CreateFakeReelsProvider reads GameEnvironment.IconEnumerator.
			GameEnvironment.IconEnumerator = CreateIconEnumerator();
			FakeReelsProvider = CreateFakeReelsProvider();
			// The start response is applied before the init rules run, and the initial reels are
			// pushed to the enumerator last.
			ApplyStartGameResponse();
			FakeReelsProvider.ApplyInitRules();
			SetEnumeratorInitialReels();
		}

		protected virtual void ApplyStartGameResponse()
		{
			FakeReelsProvider.ApplyStartGameResponse();
		}

		/// <summary>
		/// Create icon enumerator
		/// </summary>
		protected override IIconEnumerator CreateIconEnumerator()
		{
			// A config without an enumerator provider fails here with ArgumentException, instead
			// of leaving GameEnvironment.IconEnumerator null.
			if (FakeReelsConfig.IconEnumeratorProvider == null)
			{
				throw new ArgumentException("DefaultFakeReelsIconEnumeratorComponent -> use in config IconEnumeratorProvider");
			}

			return FakeReelsConfig.IconEnumeratorProvider.CreateIconEnumerator();
		}

		/// <summary>
		/// Start working component
		/// </summary>
		protected override void OnStart()
		{
			Subscribe();
		}

		/// <summary>
		/// Stop working component
		/// </summary>
		protected override void OnStop()
		{
			Unsubscribe();
		}

		protected override System.Collections.Generic.List<System.Collections.Generic.List<int>> GetInitialReels()
		{
			// Overrides delegate to the provider; SetEnumeratorInitialReels feeds this result back
			// into the same provider.
			return FakeReelsProvider.GetInitialReels();
		}

		protected override System.Collections.Generic.List<System.Collections.Generic.List<int>> GetSpinedReels()
		{
			return FakeReelsProvider.GetSpinedReels();
		}

		private IFakeReelsProvider CreateFakeReelsProvider()
		{
			return new FakeReelsProvider(GameEnvironment.IconEnumerator, FakeReelsConfig, StartGameResponse);
		}

		#endregion Overrides of IconEnumeratorComponent

		#region State machine events

		/// <summary>
		/// Subscribe to events
		/// </summary>
		protected virtual void Subscribe()
		{
			// Each handler added here has a matching removal in Unsubscribe, so a start followed
			// by a stop leaves no handler attached.
			StateMachine.BeginMakeRequest.ParamedEntering += OnSpin;
			StateMachine.MakeRequest.ParamedEntered += OnResponse;
			StateMachine.Stop.Entered += RestoreFakeReels;
		}

		/// <summary>
		/// Unsubscribe from events
		/// </summary>
		protected virtual void Unsubscribe()
		{
			StateMachine.BeginMakeRequest.ParamedEntering -= OnSpin;
			StateMachine.MakeRequest.ParamedEntered -= OnResponse;
			StateMachine.Stop.Entered -= RestoreFakeReels;
		}

		/// <summary>
		/// Handle spin response
		/// </summary>
		protected void OnResponse(SpinResponseEx current, SpinResponseEx previous)
		{
			// With UseChangeFakeReelsOnResponse false the mode is Response; with it true the mode
			// is Spin, the same mode OnSpin already used for that request.
			FakeReelsProvider.ChangeFakeReelsToActual(current, previous, UseChangeFakeReelsOnResponse
				? RulesModeType.Spin
				: RulesModeType.Response);
			// The order is: switch to actual reels, run the before hook, correct with the Response
			// rules, then run the after hook.
			BeforeCorrectReelOnResponse(current, previous);
			CorrectFakeReels(RulesModeType.Response);
			AfterCorrectReelOnResponse(current, previous);
		}

		/// <summary>
		/// Handle spin request
		/// </summary>
		protected void OnSpin(SpinResponseEx current, SpinResponseEx previous)
		{
			// The flag gates only the switch to actual reels; the hooks and the Spin-rule
			// correction run on every spin.
			if (UseChangeFakeReelsOnResponse)
			{
				FakeReelsProvider.ChangeFakeReelsToActual(current, previous, RulesModeType.Spin);
			}

			BeforeCorrectReelOnSpin(current, previous);
			CorrectFakeReels(RulesModeType.Spin);
			AfterCorrectReelOnSpin(current, previous);
		}

		/// <summary>
		/// Set initial reels to icon enumerator
		/// </summary>
		protected void SetEnumeratorInitialReels()
		{
			// GetInitialReels is overridable, so a subclass can change what the provider receives
			// here.
			FakeReelsProvider.SetEnumeratorInitialReels(GetInitialReels());
		}

		protected virtual void RestoreFakeReels()
		{
			FakeReelsProvider.RestoreFakeReelsAction();
		}

		#endregion State machine events

		#region Helper Method

		/// <summary>
		/// Action on response before fake reels correction
		/// </summary>
		protected virtual void BeforeCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous)
		{
			FakeReelsProvider.BeforeCorrectReelOnResponse(current, previous);
		}

		/// <summary>
		/// Action on response after fake reels correction
		/// </summary>
		protected virtual void AfterCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous)
		{
			FakeReelsProvider.AfterCorrectReelOnResponse(current, previous);
		}

		/// <summary>
		/// Action on spin before fake reels correction
		/// </summary>
		protected virtual void BeforeCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous)
		{
			FakeReelsProvider.BeforeCorrectReelOnSpin(current, previous);
		}

		/// <summary>
		/// Action on spin after fake reels correction
		/// </summary>
		protected virtual void AfterCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous)
		{
			FakeReelsProvider.AfterCorrectReelOnSpin(current, previous);
		}

		protected virtual void CorrectFakeReels(RulesModeType rulesMode)
		{
			FakeReelsProvider.CorrectFakeReels(rulesMode);
		}

		protected void SetFakeReelsWithSource(IFakeReelSet source, ReelsAndSpinModeType mode)
		{
			FakeReelsProvider.SetFakeReelsWithSource(source, mode);
		}

		#endregion
	}
}
