/*
 * Builds win-line animation data for a game with jackpot icons. CustomCalculateModelDto reads the
 * jackpot trigger from the response and returns a DTO when there are framed win lines or a trigger
 * was found, otherwise null. Besides the usual line data, the DTO carries the icons showing the
 * configured ids, collected only when the current triggers include a WildWin. The type converter
 * used for the trigger lookup is created in OnInitialize, which must run before any calculation.
 */
using System.Collections.Generic;
using Evtero.Ext;
using ReelsEngine.BaseGame;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.Wheel.FeaturesDataContract;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    public class JackpotIconsWinlinesDataBuilder : WinLinesDataBuilder
    {
        /// <summary>
        /// Icon ids searched for on the view reels; stored without a null check.
        /// </summary>
        private readonly int[] _iconIds;

        /// <summary>
        /// Null until OnInitialize runs.
        /// </summary>
        private IFeatureTypeConverter _featureTypeConverter;

        public JackpotIconsWinlinesDataBuilder(int[] iconIds)
        {
            _iconIds = iconIds;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            NreFeaturesTrigger jackpotTriggerData =
                new GetFeatureTriggerMultiplierFromResponseCommand(featureContext.CurrentResponse, _featureTypeConverter).GetCommandResult<NreFeaturesTrigger>();

            var winLineData = (IWinLineData)featureContext;
            var viewReelsData = (IViewReelsData)featureContext;
            var animationAllLinesDataItem = CreateAnimationAllLinesDataItem(winLineData.GetCurrentWinLines(), viewReelsData.GetCurrentViewReels());
            var animationFramedLinesDataItems = CreateAnimationFramedLinesDataItems(winLineData.GetCurrentWinLines(), viewReelsData.GetCurrentViewReels());

            WinLineDto winLineDto = null;
            // A spin with no framed lines still yields a DTO when the response carries a jackpot
            // trigger.
            if (animationFramedLinesDataItems.Count > 0 || jackpotTriggerData != null)
            {
                var context = new LineConfigContext(IsFreespinSlotState(), IsIconBatch(animationAllLinesDataItem.IconsBatch));
                var lineConfigInfo = LineConfigBuilderContainer.GetLineConfigInfoBuilder(context);

                winLineDto = CreateWinLineDto(animationAllLinesDataItem, animationFramedLinesDataItems, featureContext, lineConfigInfo);
            }

            return winLineDto;
        }

        /// <summary>
        /// Overridden to add nothing, so any call from the base adds no extra icon batches to the
        /// all-lines item.
        /// </summary>
        protected override void AddAdditionalIconsBatches(AnimationLinesDataItem animationAllLinesDataItem, IReadOnlyList<int> readOnlyList, IReadOnlyList<IReadOnlyList<int>> onlyList)
        {
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            base.OnInitialize(featureInitializeContext);
            // Created only here, so CustomCalculateModelDto called before initialization passes a
            // null converter to the trigger command.
            _featureTypeConverter = new FeatureTypeConverter(CommonConstants.FeatureType.TypeMap);
        }
        
        protected override WinLineDto CreateWinLineDto(
            AnimationLinesDataItem animationAllLinesDataItem,
            IReadOnlyList<AnimationLinesDataItem> animationLinesDataItems,
            IResponseFeatureContext featureContext,
            LineConfigInfo lineConfigInfo)
        {
            // Uses the view reels of the raw response, not the IViewReelsData view reels used for
            // the line items.
            var customAnimatedIcons = GetAnimatedIcons(featureContext.CurrentResponse.ViewReels, featureContext);
            return new CustomAnimationBySpecialIconsWinLinesDto(animationAllLinesDataItem, animationLinesDataItems, string.Empty, lineConfigInfo, GetSoundModel(), customAnimatedIcons);
        }

        private List<KeyValuePair<int, List<IconIndex>>> GetAnimatedIcons(List<List<int>> viewReels, IFeatureTriggerData featureTriggerData)
        {
            // Only a WildWin trigger enables the custom icons; without one the DTO gets null for
            // them, even when a jackpot trigger caused it to be built.
            var wildWinType = featureTriggerData.GetCurrentFeaturesTriggers().SafeGetFirstOrDefault(trigger => trigger.WinType == FeaturesType.WildWin);

            // The positions of _iconIds on the view reels are found first, then handed with the
            // reels to the collecting command, which yields pairs of an int key and its icons.
            return wildWinType == null
                ? null
                : new CollectCustomWinlineIconsCommand(new GetIconPositionsOnViewReelsCommand(_iconIds, viewReels)
                .GetCommandResult<int[]>(), viewReels).GetCommandResult<List<KeyValuePair<int, List<IconIndex>>>>();
        }
    }
}
