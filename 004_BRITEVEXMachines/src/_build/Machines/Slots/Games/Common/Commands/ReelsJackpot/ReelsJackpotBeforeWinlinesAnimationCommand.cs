/*
 * Builds the animation that plays before win lines for the reels jackpot. When the feature is
 * available and a jackpot was collected, several actions run side by side: the custom icon
 * animation, the win-line sound, the jackpot animation outside free spins, and a win-amount event
 * for the collected pool. The show set, the reset set and the bottom-panel command then follow in
 * series. If that sequence was not built, win lines are unavailable and free spins are off, the
 * jackpot animation set is used alone. Any other case yields an empty action.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot
{
	internal class ReelsJackpotBeforeWinlinesAnimationCommand : ICommandWithResult<AbstractIntervalAction>
	{
		private readonly ISlotEventDispatcher _eventDispatcher;
		private readonly FeaturesEventDto _featuresEventDto;
		/// <summary>
		/// Run as the last step of the series, after the show and reset sets.
		/// </summary>
		private readonly ICommand _enableBottomPanelCommand;
		private readonly SlotStateProvider _stateProvider;

		public ReelsJackpotBeforeWinlinesAnimationCommand(ISlotEventDispatcher eventDispatcher, FeaturesEventDto featuresEventDto, ICommand enableBottomPanelCommand, SlotStateProvider stateProvider)
		{
			_eventDispatcher = eventDispatcher;
			_featuresEventDto = featuresEventDto;
			_enableBottomPanelCommand = enableBottomPanelCommand;
			_stateProvider = stateProvider;
		}

		public void Execute()
		{
			var reelsJackpotInfo = _featuresEventDto.GetFeatureBuilderInfo(Games.Common.Features.Constants.FeaturesIdConstants.ReelsJackpot);
			if (reelsJackpotInfo.IsAvailable)
			{
				var reelsJackpotModelDto = (ReelsJackpotModelDto) reelsJackpotInfo.FeatureModelDto;
				if (reelsJackpotModelDto.IsAnyJackpotCollected())
				{
					var animationActions = new List<AbstractIntervalAction>();

					animationActions.Add(_featuresEventDto.GetAnimationById("Win Lines", "Custom Icons Animation With Sound Set"));
					animationActions.Add(_featuresEventDto.GetAnimationById("Win Lines", "All win lines sound Set"));

					// During free spins, the jackpot's own animation set is left out of the
					// parallel group.
					if(!_stateProvider.IsFreespins)
						animationActions.Add(_featuresEventDto.GetAnimationById(Games.Common.Features.Constants.FeaturesIdConstants.ReelsJackpot, "Anim Set"));

					// The amount dispatched here is the collected pool only, not the whole spin
					// win.
					animationActions.Add(new DispatchEventAction(_eventDispatcher, new WinAmountEvent(reelsJackpotModelDto.GetCollectedPrizePool(), true), true));

					Result = new SeriesAction(new AbstractIntervalAction[]
					{
						new ParallelInterval(animationActions),
						_featuresEventDto.GetAnimationById(Games.Common.Features.Constants.FeaturesIdConstants.ReelsJackpot, "Show Set"),
						_featuresEventDto.GetAnimationById(Games.Common.Features.Constants.FeaturesIdConstants.ReelsJackpot, "Reset Set"),
						new RunCommandAction(_enableBottomPanelCommand, true)
					});
				}
			}

			// This fallback fills Result only when the collected-jackpot sequence above was not
			// built.
			if (!_featuresEventDto.GetFeatureBuilderInfo(Games.Common.Features.Constants.FeaturesIdConstants.WinLines).IsAvailable && !_stateProvider.IsFreespins)
			{
				if (Result == null)
				{
					Result = _featuresEventDto.GetAnimationById(Games.Common.Features.Constants.FeaturesIdConstants.ReelsJackpot, "Anim Set");
				}
			}

			// Any path that left Result null, including a null returned by GetAnimationById above,
			// ends with an empty action, so Result is non-null after Execute.
			if (Result == null)
			{
				Result = new EmptyIntervalAction();
			}
		}

		public AbstractIntervalAction Result { get; private set; }
	}
}
