/*
 * Coins-grab variant in which personal jackpot wins are shown one by one as popups after the main
 * collection, while the win text climbs by each amount. The data builder takes the base coins-grab
 * DTO, reads the personal jackpot won values from the trigger, sorts them by jackpot id, and drops
 * the first entry when a grand jackpot was won. It wraps them in a
 * DelayPersonalJackpotsCoinsGrabFeatureDto. The feature set wires that builder with an empty
 * icon-to-jackpot map, a composite detector that fires on a coins-grab respin end or a won
 * personal jackpot, and the action source with a shared formatter.
 */
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.PersonalJackpots;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureActionSource;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.SlotEventDispatcher;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.DelayPersonalJackpots
{
    internal class DelayPersonalJackpotsCoinsGrabActionSource : CoinsGrabFeatureActionSource
    {
        /// <summary>
        /// Formats the running prize pool for each text update.
        /// </summary>
        private readonly IValueFormatter _formatter;

        public DelayPersonalJackpotsCoinsGrabActionSource(IValueFormatter formatter, bool isJackpotDelayed = false) : base(isJackpotDelayed)
        {
            _formatter = formatter;
        }

        /// <summary>
        /// prizePoolText is passed by ref and grows by every popup's value, so the caller sees the
        /// final total; starting at 100 with wins of 20 and 30, the text shows the formatted 120
        /// and then 150, and prizePoolText ends at 150.
        /// </summary>
        protected override AbstractIntervalAction ShowOtherJackpotPopups(CoinsGrabFeatureDto dto, ISlotEventDispatcher slotEventDispatcher, AbstractNode winAmountText, ControlNode winAmountContainer, ref double prizePoolText)
        {
            var daslDto = (DelayPersonalJackpotsCoinsGrabFeatureDto)dto;
            // With no personal jackpots, a zero-length action is returned and prizePoolText is
            // left unchanged.
            if (daslDto.PersonalJackpotInfos.Count == 0) return new EmptyIntervalAction(0);

            var builder = QuickSeriesActionBuilder.CreateActionBuilder();
            for (var i = 0; i < daslDto.PersonalJackpotInfos.Count; i++)
            {
                // WonValue is read through .Value, so each entry needs a won value.
                var wonValue = daslDto.PersonalJackpotInfos[i].WonValue.Value;
                prizePoolText += wonValue;

                // The popup for this jackpot comes before its text update in the series.
                builder.Add(new ShowPopupAction("ReelsJackpotShowPopupEvent", slotEventDispatcher, daslDto.PersonalJackpotInfos[i], true, false));
                // Within each step, the text change and the wait for the container's "play" state
                // run together, and the series moves to the next popup only after both finish; the
                // lambdas read the node and state machine when the action runs.
                builder.Add(new ParallelInterval(
                    new ChangeTextAction(_formatter.Format(prizePoolText), () => winAmountText, false),
                    new WaitStateAction("play", new StateMachineSource(() => winAmountContainer.StateMachine))));
            }
            return builder.Build();
        }
    }

    public class DelayPersonalJackpotsCoinsGrabDataBuilder : PersonalJackpotsCoinsGrabFeatureDataBuilder
    {
        public DelayPersonalJackpotsCoinsGrabDataBuilder(System.Collections.Generic.Dictionary<int, int> iconIndexesJackpots, System.Collections.Generic.Dictionary<int, Slots.Components.PersonalJackpots.PersonalJackpotKeysDto> config)
            : base(iconIndexesJackpots, config)
        {
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var originalDto = (CoinsGrabFeatureDto)base.CustomCalculateModelDto(featureContext);
            // Personal jackpot entries are ordered by ascending PersonalJackpotId.
            var personalJackpotInfos = GetPersonalJackpotWonValueById(featureContext.CurrentResponse.FeaturesTrigger).OrderBy(jp => jp.PersonalJackpotId).ToList();

            // When the grand jackpot paid out, the entry with the lowest id is removed; ids 1, 2,
            // 3 become 2, 3.
            if (originalDto.GrandJackpotWinAmount > 0)
                personalJackpotInfos.RemoveAt(0);

            // The base DTO's fields are copied over, with isCashLink set to false and the delayed
            // jackpot amount set to 0.
            return new DelayPersonalJackpotsCoinsGrabFeatureDto(originalDto.WinAmount, originalDto.AnimationIcons, originalDto.PositionWins, originalDto.GrandJackpotWinAmount, originalDto.IsRespinFeatureFinish, false, 0, personalJackpotInfos);
        }
    }

    public class DelayPersonalJackpotsCoinsGrabFeatureDto : CoinsGrabFeatureDto
    {
        /// <summary>
        /// Sorted and filtered personal jackpot popups that ShowOtherJackpotPopups steps through.
        /// </summary>
        public readonly System.Collections.Generic.List<Slots.Components.PersonalJackpots.EventInfoType.PersonalJackpotShowPopupEventInfo> PersonalJackpotInfos;

        /// <summary>
        /// The last base argument is fixed at 0.
        /// </summary>
        public DelayPersonalJackpotsCoinsGrabFeatureDto(double winAmount, System.Collections.Generic.IReadOnlyList<Games.Common.Features.Dto.Icons.ReelLinePositionIconInfo> animationIcons, System.Collections.Generic.IReadOnlyDictionary<int, ScatterBucksWinInfos> positionWins, double grandJackpotWinAmount, bool isRespinFeatureFinish, bool isCashLink, double delayedJackpotWinAmount, System.Collections.Generic.List<Slots.Components.PersonalJackpots.EventInfoType.PersonalJackpotShowPopupEventInfo> personalJackpotInfos) : base(winAmount, animationIcons, positionWins, grandJackpotWinAmount, isRespinFeatureFinish, isCashLink, delayedJackpotWinAmount, 0)
        {
            PersonalJackpotInfos = personalJackpotInfos;
        }
    }

    public class DelayPersonalJackpotsCoinsGrabFeatureSet : CoinsGrabFeatureSet
    {
        protected readonly IValueFormatter Formatter;
        /// <summary>
        /// Empty map given to the data builder, so no icon id maps to a jackpot.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, int> _emptyJPIndexes = new System.Collections.Generic.Dictionary<int, int>(0);
        protected readonly System.Collections.Generic.Dictionary<int, Slots.Components.PersonalJackpots.PersonalJackpotKeysDto> Config;

        public DelayPersonalJackpotsCoinsGrabFeatureSet(System.Collections.Generic.Dictionary<int, Slots.Components.PersonalJackpots.PersonalJackpotKeysDto> config) : base(false)
        {
            // One formatter per feature set is shared with its action source.
            Formatter = new TextValueFormatter.Implementation.Container.SimpleRangeFormatContainer();
            Config = config;
        }

        protected override Games.Common.Features.Abstract.FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new DelayPersonalJackpotsCoinsGrabDataBuilder(_emptyJPIndexes, Config);
        }

        protected override Games.Common.Features.Abstract.FeatureDetectorBase CreateFeatureDetector()
        {
            // Either detector returning true is enough to trigger the feature.
            return new Games.Common.Features.Detectors.CompositeFeatureDetector(new Games.Common.Features.Abstract.FeatureDetectorBase[] { new CoinsGrabEndRespinFeatureDetector(new Games.Common.Features.Detectors.Respin.Implementations.FeatureRespinDetectorCommandFactory()), new PersonalJackpots.PersonalJackpotsWonJackpotFeatureDetector() }, Games.Common.Features.Detectors.ConditionMode.AnyReturnsTrue);
        }

        protected override Games.Common.Features.Abstract.FeatureActionSourceBase CreateFeatureActionSource()
        {
            // The action source gets the shared formatter and passes false to the base.
            return new DelayPersonalJackpotsCoinsGrabActionSource(Formatter, false);
        }
    }

}
