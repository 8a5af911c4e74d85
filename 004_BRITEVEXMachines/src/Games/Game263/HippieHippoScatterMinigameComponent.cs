/*
 * Runs the scatter mini bonus presentation. BuildMiniGameAnimation finds the win line that starts
 * on a scatter icon and counts up each prize on its icons. ShowPopup shows the total in a popup,
 * offers sharing and can resume the state machine. It then tells child components the amount won.
 * Both methods read the current response from the request state, so they depend on the spin that
 * produced the mini bonus.
 */
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoScatterMinigameComponent : SlotComponentBase
	{
		/// <summary>
		/// Delay before the count-up starts; it is also subtracted from the count-up duration.
		/// </summary>
		private const int TextAnimStartDelay = 1000;
		/// <summary>
		/// Time left at the end of the icon animation after the count-up finishes.
		/// </summary>
		private const int TextAnimEndDelay = 500;

		private readonly MachinesUIFactory _machinesUiFactory;
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly GameSession _gameSession;

		public HippieHippoScatterMinigameComponent(MachinesUIFactory machinesUiFactory,
			IOverlayFactory loadingOverlayFactory, GameSession gameSession)
		{
			_machinesUiFactory = machinesUiFactory;
			_loadingOverlayFactory = loadingOverlayFactory;
			_gameSession = gameSession;
		}

		public AbstractIntervalAction BuildMiniGameAnimation()
		{
			var response = StateMachine.MakeRequest.CurrentResponse;

			if (!response.IsMiniBonus || response.ScatterPayPrizes == null) return new EmptyAction();

			var reelCount = GameEnvironment.ReelConfig.ReelCount;

			var animations = new System.Collections.Generic.List<AbstractIntervalAction>();

			var i = 0;

			// Icon indexes are flat positions: with 5 reels, index 7 gives reel 7 % 5 = 2 and row
			// 7 / 5 = 1. The line is kept if ViewReels[2][1] is the first scatter icon, and only
			// the first such line is used.
			var line = response.WinLines.Select(winLine => new {winLine, firstIcon = winLine.IconsIndexes[0]})
				.Select(a => new {a, reelIndex = a.firstIcon%reelCount})
				.Select(a => new {a, lineIndex = a.a.firstIcon/reelCount})
				.Select(a => new {a, drawIdx = response.ViewReels[a.a.reelIndex][a.lineIndex]})
				.Where(a => a.drawIdx == Params.ScatterIcons[0]).Select(a => a.a.a.a.winLine).FirstOrDefault();

			if (line == null) return new EmptyAction();

			// Prizes pair with the line's icons by order, so ScatterPayPrizes needs at least as
			// many entries as the line has icons.
			foreach (var idx in line.IconsIndexes)
			{
				var pointsWin = response.ScatterPayPrizes[i];
				var icon = GameEnvironment.ReelEngine.IconModel.Icon(idx % reelCount, Params.ScatterIcons[0], true);
				// If the icon's default animation lasts 4000, the count-up runs 4000 - 1000 - 500
				// = 2500 and ends 500 before the icon animation does.
				animations.Add(BuildTextIncrementAction(icon, pointsWin, icon.Actions[""].Duration - TextAnimStartDelay - TextAnimEndDelay));
				i++;
			}

			// The count-ups on all icons start together after the start delay.
			return new SequenceAction(ActionPlans.Delay(TextAnimStartDelay), new ParallelAction(animations));
		}

		public async void ShowPopup(bool resumeSpin)
		{
			if (StateMachine.MakeRequest.CurrentResponse.ScatterPayPrizes == null) return;

			// The popup shows the sum of all prizes, not only those on the line animated above.
			var pointsWin = StateMachine.MakeRequest.CurrentResponse.ScatterPayPrizes.Sum();

			SetViewContext(GameViewContext);

			var popupResult =
				await this.CreateAndShowPopup(_loadingOverlayFactory,
					() => _machinesUiFactory.CreateAndInitialize<EndScatterBonusPopup>(ResourceManager)
						.WithPointsWin(pointsWin));

			// The flag is cleared on the scatter state's response, which can differ from the
			// request state's response read above.
			StateMachine.Scatter.CurrentResponse.IsScatter = false;

			if (popupResult.IsCompleted && popupResult.Result == SharingPopupResult.Share)
			{
				var game = _gameSession.Games.GetById(GameId);

				// The cast to long drops any fractional part of the points in the sharing payload.
				DispatchBubblingEvent(new GiftSharingEvent(new MiniBonusGameSharing((long)pointsWin, game.Name, game.GameId)));
			}

			if (resumeSpin)
			{
				StateMachine.Resume();
			}

			// These events go out after the optional resume, whatever the popup result.
			Parent.DispatchDivingEvent(new WinAmountEvent(pointsWin));
			Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(pointsWin, StateMachine.MakeRequest.CurrentResponse.WinType));
		}

		private AbstractIntervalAction BuildTextIncrementAction(SceneObject icon, double value, float duration)
		{
			// The text is found by a breadth-first search for "points" inside the icon's first
			// component.
			var pointsTxt = ((SceneObject)icon.Components.All[0]).BFSearch<TextSceneObject>("points");

			var animation = new InterpolateAction<double>().WithParameters(duration, 0, value, LinearInterpolationDouble);

			// A fractional part under 0.01 uses whole-number formatting: 250.005 shows as a
			// comma-separated whole number, while 12.5 keeps its fraction.
			if (value % 1 < 0.01)
				animation.ValueChange += v => pointsTxt.Text = v.ToCommaSeparatedString();
			else
				animation.ValueChange += v => pointsTxt.Text = v.ToCommaSeparatedStringWithFractional();

			return animation;
		}

		private static double LinearInterpolationDouble(double value1, double value2, float amount)
		{
			// With value1 0, value2 200 and amount 0.5, this returns 100.
			return value1 + (value2 - value1) * amount;
		}
	}
}
