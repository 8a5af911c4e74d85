/*
 * Builds the action that runs while win lines are shown for the reels jackpot. With a collected
 * jackpot, it dispatches a win-amount event for the part of the spin win that is not the jackpot
 * pool. With no collected jackpot and outside free spins, it plays the jackpot animation set;
 * otherwise it yields an empty action.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot
{
	internal class ReelsJackpotDuringWinlinesAnimationCommand : ICommandWithResult<AbstractIntervalAction>
	{
		private readonly SpinResponseEx _currentResponse;
		private readonly ISlotEventDispatcher _slotEventDispatcher;
		private readonly FeaturesEventDto _featuresEventDto;
		private readonly SlotStateProvider _stateProvider;
		
		public ReelsJackpotDuringWinlinesAnimationCommand(SpinResponseEx currentResponse, ISlotEventDispatcher slotEventDispatcher, FeaturesEventDto featuresEventDto, SlotStateProvider stateProvider)
		{
			_currentResponse = currentResponse;
			_slotEventDispatcher = slotEventDispatcher;
			_featuresEventDto = featuresEventDto;
			_stateProvider = stateProvider;
		}

		public void Execute()
		{
			AbstractIntervalAction winAmountEvent = null;
			
			var reelsJackpotInfo = _featuresEventDto.GetFeatureBuilderInfo(Games.Common.Features.Constants.FeaturesIdConstants.ReelsJackpot);

			if (reelsJackpotInfo.IsAvailable)
			{
				var reelsJackpotModelDto = GetDto(reelsJackpotInfo);

				if (reelsJackpotModelDto.IsAnyJackpotCollected())
				{
					double collectedPrizePool = reelsJackpotModelDto.GetCollectedPrizePool();
					// E.g. a win of 150 with a collected pool of 100 reports 50; if the pool is
					// the whole win, result is 0 and no event is sent.
					double result = _currentResponse.WinAmount - collectedPrizePool;
					
					if(result > 0)
						winAmountEvent = new DispatchEventAction(_slotEventDispatcher, new WinAmountEvent(result, true), true);
				}
				else if (!_stateProvider.IsFreespins)
				{
					winAmountEvent = _featuresEventDto.GetAnimationById(Games.Common.Features.Constants.FeaturesIdConstants.ReelsJackpot, "Anim Set");
				}
			}
			
			// The empty fallback also covers an unavailable feature, free spins without a
			// collected jackpot, and a null animation.
			Result = winAmountEvent ?? new EmptyIntervalAction();
		}

		/// <summary>
		/// Being virtual, this is where a subclass can change how the DTO is obtained; the base
		/// cast throws InvalidCastException if the model is of another type.
		/// </summary>
		protected virtual ReelsJackpotModelDto GetDto(IFeatureBuilderGeneralInfo reelsJackpotInfo)
		{
			return (ReelsJackpotModelDto) reelsJackpotInfo.FeatureModelDto;
		}

		public AbstractIntervalAction Result { get; private set; }
	}
}
