/*
 * Runs the free-spin and gift-spin presentation for this game: a counter panel, a bubble banner
 * and a flying particle. On start it subscribes to state-machine and slot-state events. Each
 * request entered during free spins moves _params into _previousParams and reads new parameters,
 * either from the response's specificGameParameters (regular free spins) or from spin counts (gift
 * spins). CreateFreeSpinAnimation replays the pins of a spin in order, so counters climb from the
 * previous values to the current ones, and then runs the base win animation. Panel show animations
 * are given to transitions as factories, and a flag can turn them into empty actions.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.JSON;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpFreeSpinAnimationComponent : FreespinAnimationComponent
	{
		/// <summary>
		/// Spins added to the counter when a pin changes season (PrevSeason not -1);
		/// CreateSwitchSeasonPopupAnimation counts the spins text up from spins minus this value to
		/// spins.
		/// </summary>
		private const int SeasonChangeSpins = 5;
		/// <summary>
		/// Columns per row; a pin's flat Position splits into reel = Position % 5 and line =
		/// Position / 5.
		/// </summary>
		private const int ReelsCount = 5;

		/// <summary>
		/// These icon indexes double as the Pin.Type values handled in CreateFreeSpinAnimation;
		/// index 12 is also where the pin animation duration is read.
		/// </summary>
		private const int MultiplierPin = 12;
		private const int FreeSpinsPin = 13;
		private const int TotalWinPin = 14;

		private readonly MachinesEventAggregator _machinesEventAggregator;
		private readonly BetManager _betManager;
		private readonly GameSession _gameSession;

		private SpinUpPanelScene _panel;
		private SpinUpBannerScene _banner;
		private SpinUpParticleScene _particle;
		private SceneObject _seasonChangePopup;

		private float _pinAnimationDuration;
		private float _seasonChangePopupDuration;

		private Vector2D _iconSize;

		private JsonDeserializer _deserializer;

		/// <summary>
		/// _params belongs to the current spin and _previousParams to the one before; _params
		/// becomes null when a regular free-spin response has no specificGameParameters.
		/// </summary>
		private Parameters _params = new Parameters();
		private Parameters _previousParams = new Parameters();

		/// <summary>
		/// Set by OnSlotStateChanged; makes CreateStateChangedAwareShowPanelAnimation return an
		/// empty action instead of the panel show animation.
		/// </summary>
		private bool _skipShowPanelAnimation;

		public SpinUpFreeSpinAnimationComponent(MachinesEventAggregator machinesEventAggregator, BetManager betManager, GameSession gameSession)
		{
			_machinesEventAggregator = machinesEventAggregator;
			_betManager = betManager;
			_gameSession = gameSession;
		}

		public SpinUpPanelScene Panel
		{ get { return _panel; } private set { _panel = value; } }

		/// <summary>
		/// Recovery transitions always show the panel, while the begin transitions go through the
		/// skip-flag check.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();

			var scene = GameEnvironment.RootScene;

			var bottomPlaceholder = scene.FindById<SceneObject>("panel_bottom_placeholder");
			var topPlaceholder = scene.FindById<SceneObject>("panel_top_placeholder");
			_panel = new SpinUpPanelScene(scene.FindById<SceneObject>("bottom_panel"), bottomPlaceholder, topPlaceholder);
			Panel = _panel;

			_banner = new SpinUpBannerScene(scene.FindById<SceneObject>("banner"));

			_particle = new SpinUpParticleScene(scene.FindById<SceneObject>("fly"));

			_seasonChangePopup = scene.FindById<SceneObject>("fs_change_popup");
			// Cached so the season popup animation waits exactly as long as the popup's show state
			// runs.
			_seasonChangePopupDuration = _seasonChangePopup.FindStateDuration("show");

			_deserializer = new JsonDeserializer(typeof(Parameters));

			StateMachine.FreeSpinRecoveryToFreeSpin.SetLazyAnimation(_panel.CreateShowAnimation);
			StateMachine.GiftSpinRecoveryToGiftSpin.SetLazyAnimation(_panel.CreateShowAnimation);
			StateMachine.BeginFreeSpinToFreeSpin.SetLazyAnimation(CreateStateChangedAwareShowPanelAnimation);
			StateMachine.BeginGiftSpinToGiftSpin.SetLazyAnimation(CreateStateChangedAwareShowPanelAnimation);
		}

		/// <summary>
		/// The multiplier icon's default action duration becomes the wait after each pin icon
		/// animation, and the slot_start size becomes the particle's offset from the icon position.
		/// </summary>
		private void OnStartScene()
		{
			_pinAnimationDuration = GameEnvironment.ReelEngine.IconModel.Icon(0, MultiplierPin).Actions[FastString.Empty].Duration;
			Size size = GameEnvironment.RootScene.FindById<SceneObject>("slot_start").Model.Size;
			_iconSize = new Vector2D(size.Width, size.Height);
		}

		protected override void OnStart()
		{
			base.OnStart();

			OnStartScene();

			// Synchronize refreshes the panel, and the banner in regular free spins, from the
			// current response when leaving a free or gift spin for a new request.
			StateMachine.FreeSpinToMakeRequest.Triggered += Synchronize;
			StateMachine.GiftSpinToMakeRequest.Triggered += Synchronize;
			// Each request entry during free spins shifts the parameters, so the next win
			// animation has both previous and current values.
			StateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamedEntered;

			GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
			GameEnvironment.SlotState.StopFreeSpins += OnStopFreeSpins;
			GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartGeneralFreeSpins;
			GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopGeneralFreeSpins;
			GameEnvironment.SlotState.StartGiftFreeSpins += OnStartGiftSpins;

			GameEnvironment.SlotState.StateChanged += OnSlotStateChanged;
		}

		protected override void OnStop()
		{
			StateMachine.FreeSpinToMakeRequest.Triggered -= Synchronize;
			StateMachine.GiftSpinToMakeRequest.Triggered -= Synchronize;
			StateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamedEntered;

			GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
			GameEnvironment.SlotState.StopFreeSpins -= OnStopFreeSpins;
			GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartGeneralFreeSpins;
			GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopGeneralFreeSpins;
			GameEnvironment.SlotState.StartGiftFreeSpins -= OnStartGiftSpins;

			GameEnvironment.SlotState.StateChanged -= OnSlotStateChanged;

			base.OnStop();
		}

		/// <summary>
		/// If a regular free-spin response has no specificGameParameters, nothing is shown or
		/// updated.
		/// </summary>
		private void Synchronize(Event obj)
		{
			SpinResponseEx current = StateMachine.MakeRequest.CurrentResponse;

			Parameters parameters = GetParameters(current);
			if (parameters == null)
			{
				return;
			}

			InitializePanel(parameters);
			_panel.Show();

			if (GameEnvironment.SlotState.IsRegularFreespins)
			{
				InitializeBanner(parameters);
			}
		}

		private void UpdateSpecificParams(SpinResponseEx response)
		{
			// A null _params is replaced with an empty Parameters, so CreateFreeSpinAnimation can
			// read Amount and Multiplier from _previousParams.
			_previousParams = _params ?? new Parameters();
			_params = GetParameters(response);
		}

		/// <summary>
		/// Outside both free-spin kinds this returns an empty Parameters (zeros, no pins), not
		/// null.
		/// </summary>
		private Parameters GetParameters(SpinResponseEx response)
		{
			if (GameEnvironment.SlotState.IsRegularFreespins)
			{
				return GetFreeSpinsParams(response);
			}
			if (GameEnvironment.SlotState.IsGiftFreeSpins)
			{
				return GetGiftSpinsParams(response);
			}

			return new Parameters();
		}

		private void OnMakeRequestParamedEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (!GameEnvironment.SlotState.IsFreespins)
			{
				return;
			}

			UpdateSpecificParams(current);
		}

		/// <summary>
		/// Scatter wins use the regular spin config and sound model.
		/// </summary>
		protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			return apb.BuildBonusLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
		}

		/// <summary>
		/// Builds one sequence: for each pin, the pin-to-bubble flight, then its counter animation
		/// and an optional season change, and last the base win animation run in parallel with the
		/// balance and total-win text counters.
		/// </summary>
		protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			AbstractIntervalAction winAnimation = base.CreateFreeSpinAnimation(apb, response);

			if (_params == null)
			{
				return winAnimation;
			}

			// Running totals start from the previous spin, so each pin counts on from where the
			// last one ended.
			var previousTotalWinAmount = _previousParams.Amount;

			var animations = new List<AbstractIntervalAction>();

			if (_params.Pins != null)
			{
				int previousMultiplier = _previousParams.Multiplier;
				int previousSpins = GetSpinsCount(StateMachine.MakeRequest.PreviousResponse);
				foreach (var pin in _params.Pins)
				{
					var reel = pin.Position % ReelsCount;
					var line = pin.Position / ReelsCount;

					animations.Add(CreateInitialPinAnimation(reel, line, pin.DestroyBubbleIndex));

					AbstractIntervalAction animation;
					switch (pin.Type)
					{
						// Example: a previous multiplier of 2 and a pin value of 3 show 5, and the
						// next multiplier pin continues from 5.
						case MultiplierPin:
							previousMultiplier += (int)pin.Value;
							animation = CreateMultiplierAnimation(previousMultiplier);
							break;
						case FreeSpinsPin:
							previousSpins += (int)pin.Value;
							animation = CreateSpinsAnimation(previousSpins);
							break;
						case TotalWinPin:
							// The text counts from the running total to the total plus the pin
							// value, and then the total moves on for the next pin.
							animation = CreateTotalWinAnimation(500, previousTotalWinAmount, pin.Value);
							previousTotalWinAmount += pin.Value;
							break;
						// Any other pin type aborts building the whole animation.
						default: throw new ArgumentException(string.Format("Pin type[{0}] is not supported", pin.Type));
					}
					animations.Add(animation);

					// A season change adds five spins after the pin's own effect; for example 10
					// becomes 15, and the popup counts 10 to 15 while the banner switches season
					// in parallel.
					if (pin.PrevSeason != -1)
					{
						previousSpins += SeasonChangeSpins;
						animations.Add(new ParallelAction(CreateSwitchSeasonPopupAnimation(previousSpins), CreateBannerNextSeasonAnimation()));
					}
				}
			}

			// When no free spins are left, the balance text counts from the previous response's
			// balance to the session balance over the win animation's duration.
			if (response.FreeSpins.Count == 0)
			{
				var previousResponse = StateMachine.MakeRequest.PreviousResponse;

				var balanceAnimation = _panel.CreateBalanceTextAnimation(winAnimation.Duration, previousResponse.UserStatus.Balance, _gameSession.Balance);
				winAnimation = new ParallelAction(winAnimation, balanceAnimation);
			}

			if (response.WinLines.Capacity > 0)
			{
				// The total-win text starts from previousTotalWinAmount, which by now includes any
				// total-win pins of this spin.
				var winTextAnimation = _panel.CreateTotalWinTextAnimation(winAnimation.Duration, previousTotalWinAmount, _params.Amount);
				winAnimation = new ParallelAction(winAnimation, winTextAnimation);
			}

			animations.Add(winAnimation);

			return new SequenceAction(animations);
		}

		protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx current)
		{
			AbstractIntervalAction winAnimation = base.CreateFreeSpinAnimation(apb, current);

			if (_params == null)
			{
				return winAnimation;
			}

			var previousTotalWinAmount = _previousParams.Amount;
			// Gift spins have no pins; if the amount moved by less than 0.01, the base animation
			// runs alone.
			if ((_params.Amount - previousTotalWinAmount).IsInsignificant(0.01))
			{
				return winAnimation;
			}

			SpinResponseEx previousResponse = StateMachine.MakeRequest.PreviousResponse;

			var winTextAnimation = _panel.CreateTotalWinTextAnimation(winAnimation.Duration, previousTotalWinAmount, _params.Amount);
			var balanceAnimation = _panel.CreateBalanceTextAnimation(winAnimation.Duration, previousResponse.UserStatus.Balance, _gameSession.Balance);
			return new ParallelAction(winAnimation, winTextAnimation, balanceAnimation);
		}

		/// <summary>
		/// Returns an empty action if the stopped icon is not a pin icon. Otherwise it animates the
		/// icon, waits its duration and plays its sound, puts the particle at the icon position
		/// plus one icon size, flies it to the given banner bubble over 500, pops that bubble and
		/// resets the particle.
		/// </summary>
		private AbstractIntervalAction CreateInitialPinAnimation(int reel, int line, int bubble)
		{

			ReelEngine reelEngine = GameEnvironment.ReelEngine;

			int icon = reelEngine.GetStopedIconIndex(reel, line);
			if (icon != MultiplierPin && icon != FreeSpinsPin && icon != TotalWinPin)
			{
				return new EmptyAction();
			}

			var entity = reelEngine.GetStopedEntity(reel, line);
			var sound = reelEngine.IconModel.GetIconSound(icon);
			var positionIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
			var position = entity.Get<Vector2D>(positionIndex);

			return new SequenceAction(
				new FuncAction(() => GameEnvironment.ReelEngine.StartAnimation(entity)),
				new EmptyAction().WithDuration(_pinAnimationDuration),
				new FuncAction(() => sound.Play()),
				new FuncAction(() => _particle.Position = position + _iconSize),
				new FuncAction(() => _particle.Star()),
				new MoveToObject(_particle.Source, _banner.Bubble[bubble]).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(500),
				new FuncAction(() => _banner.PopBubble(bubble)),
				new FuncAction(() => _particle.Reset()));
		}

		private AbstractIntervalAction CreateSwitchSeasonPopupAnimation(int spins)
		{
			// The spins text counts up over half the popup duration, while the popup is reset to
			// default, shown, and waited on for its full duration.
			return new ParallelAction(
				_panel.CreateSpinsTextAnimation(_seasonChangePopupDuration / 2, spins - SeasonChangeSpins, spins),
				new SequenceAction(
					new FuncAction(() => _seasonChangePopup.PostStateMachineEvent("default")),
					new FuncAction(() => _seasonChangePopup.PostStateMachineEvent("show")),
					new EmptyAction().WithDuration(_seasonChangePopupDuration)));
		}

		private AbstractIntervalAction CreateBannerNextSeasonAnimation()
		{
			return new SequenceAction(new FuncAction(_banner.NextSeason), new EmptyAction().WithDuration(_banner.GetSwitchSeasonDuration()));
		}

		/// <summary>
		/// The particle shows the new multiplier and flies to the multiplier placeholder; the panel
		/// text is set only after it lands, alongside the panel's own multiply animation.
		/// </summary>
		private AbstractIntervalAction CreateMultiplierAnimation(int multiplier)
		{
			return new ParallelAction(_panel.CreateMultiplyAnimation(), new SequenceAction(
				new FuncAction(() => { _particle.Multiply(multiplier); }),
				new MoveToObject(_particle.Source, _panel.MultiplierPlaceholder).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(500),
				new FuncAction(() => { _particle.Reset(); }),
				new FuncAction(() => _panel.SetMultiplierText(multiplier))));
		}

		private AbstractIntervalAction CreateSpinsAnimation(int spins)
		{
			return new ParallelAction(_panel.CreateSpinsAnimation(), new SequenceAction(
				new FuncAction(() => { _particle.Spins(spins); }),
				new MoveToObject(_particle.Source, _panel.SpinsPlaceholder).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(500),
				new FuncAction(() => { _particle.Reset(); }),
				new FuncAction(() => _panel.SetSpinsText(spins))));
		}

		/// <summary>
		/// The particle shows only the pin's added amount; the panel text then counts from 'from'
		/// to 'from + amount'.
		/// </summary>
		private AbstractIntervalAction CreateTotalWinAnimation(float duration, double from, double amount)
		{
			return new SequenceAction(
				new FuncAction(() => { _particle.Coins(amount); }),
				new MoveToObject(_particle.Source, _panel.TotalWinPlaceholder).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(500),
				new FuncAction(() => { _particle.Reset(); }),
				_panel.CreateTotalWinTextAnimation(duration, from, from + amount));
		}

		/// <summary>
		/// The flag is true only while the slot stays in free spins after regular or gift free
		/// spins; the panel is then filled from _params without a show animation.
		/// </summary>
		private void OnSlotStateChanged(SlotState current, SlotState previous, SpinResponseEx response)
		{
			SlotStateProvider stateProvider = GameEnvironment.SlotState;
			if (stateProvider.IsFreespins
				&& (previous == SlotState.RegularFreespins || previous == SlotState.GiftFreespins))
			{
				InitializePanel(_params);
				_skipShowPanelAnimation = true;
			}
			else
			{
				_skipShowPanelAnimation = false;
			}
		}

		private AbstractIntervalAction CreateStateChangedAwareShowPanelAnimation()
		{
			if (_skipShowPanelAnimation)
			{
				return new EmptyAction();
			}

			_skipShowPanelAnimation = false;
			return _panel.CreateShowAnimation();
		}

		/// <summary>
		/// The shared bottom panel and cheat area are turned off while the free-spin panel is used;
		/// OnStopFreeSpins turns both back on.
		/// </summary>
		private void OnStartFreeSpins(SpinResponseEx response)
		{
			InitializePanel(_params);

			_machinesEventAggregator.HideBottomPanel.OnNext(Unit.Nothing);
			_machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
		}

		private void OnStopFreeSpins(SpinResponseEx response)
		{
			DisablePanel();

			_machinesEventAggregator.ShowBottomPanel.OnNext(Unit.Nothing);
			_machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
		}

		/// <summary>
		/// Regular free spins read their parameters straight from the start response and show the
		/// banner with its season and bubbles.
		/// </summary>
		private void OnStartGeneralFreeSpins(SpinResponseEx response)
		{
			_params = GetFreeSpinsParams(response);

			InitializeBanner(_params);
		}

		private void OnStopGeneralFreeSpins(SpinResponseEx response)
		{
			DisableBanner();
		}

		/// <summary>
		/// Gift spins only build parameters, and no banner is shown for them.
		/// </summary>
		private void OnStartGiftSpins(SpinResponseEx response)
		{
			_params = GetGiftSpinsParams(response);
		}

		private void InitializePanel(Parameters parameters)
		{
			// parameters must not be null; balance and bet come from the session and bet manager,
			// not from parameters.
			_panel.Initialize(_gameSession.Balance, parameters.Multiplier, parameters.Spins, parameters.Amount, _betManager.CurrentBet.Value);
		}

		private void DisablePanel()
		{
			_panel.Hide();
		}

		private void InitializeBanner(Parameters parameters)
		{
			_banner.Initialize(parameters.Season, parameters.Bubbles);
		}

		private void DisableBanner()
		{
			_banner.Disable();
		}

		private Parameters GetFreeSpinsParams(SpinResponseEx response)
		{
			// A null specificGameParameters yields null, which callers take as nothing to update.
			var specificGameParameters = response.AsOre().user_bet.specificGameParameters;

			if (specificGameParameters == null)
			{
				return null;
			}

			var parameters = (Parameters)_deserializer.Deserialize(specificGameParameters);
			// Bubbles and Spins have no JSON mapping, so they are filled in here after
			// deserialization.
			parameters.Bubbles = DeserializeBubbles(specificGameParameters);
			parameters.Spins = GetSpinsCount(response);
			return parameters;
		}

		private Parameters GetGiftSpinsParams(SpinResponseEx response)
		{
			// Gift spins have no game-specific data: the multiplier is fixed at 1, spins come from
			// the response and the amount from free_spins_amount.
			return new Parameters
				{
					Multiplier = 1,
					Spins = GetSpinsCount(response),
					Amount = response.AsOre().user_bet.free_spins_amount
				};
		}

		/// <summary>
		/// In non-gift free spins the gift spins are subtracted; for example 8 free spins with 3
		/// gift spins give 5.
		/// </summary>
		private int GetSpinsCount(SpinResponseEx current)
		{
			int spinsCount = current.FreeSpins.Count;
			if (!current.FreeSpins.IsGift)
			{
				spinsCount -= current.GiftFreeSpins;
			}
			return spinsCount;
		}

		private int[] DeserializeBubbles(Dictionary<string, object> specificGameParameters)
		{
			if (specificGameParameters == null)
			{
				return null;
			}

			// The dictionary indexer throws if the key is absent, and a value that is not an
			// object array gives null.
			var bubbles = specificGameParameters["bubles"] as object[];
			if (bubbles == null)
			{
				return null;
			}

			var result = new int[bubbles.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = Convert.ToInt32(bubbles[i]);
			}
			return result;
		}

		/// <summary>
		/// Only the four annotated fields come from JSON; GetFreeSpinsParams and GetGiftSpinsParams
		/// set Bubbles and Spins.
		/// </summary>
		private class Parameters
		{
			[JSONValue(Name = "season")]
			public int Season;

			[JSONValue(Name = "freeSpinAmount")]
			public double Amount;

			[JSONValue(Name = "multiplier")]
			public int Multiplier;

			[JSONValue(Name = "pins", Type = JSONType.Array)]
			public Pin[] Pins;

			public int[] Bubbles;
			public int Spins;
		}

		private class Pin
		{
			[JSONValue(Name = "type")]
			public int Type;

			[JSONValue(Name = "value")]
			public double Value;

			[JSONValue(Name = "position")]
			public int Position;

			[JSONValue(Name = "season")]
			public int Season;

			/// <summary>
			/// -1 by default; CreateFreeSpinAnimation treats any other value as a season change.
			/// </summary>
			[JSONValue(Name = "prevSeason")]
			public int PrevSeason = -1;

			[JSONValue(Name = "destoyBubleIndex")]
			public int DestroyBubbleIndex;
		}
	}
}
