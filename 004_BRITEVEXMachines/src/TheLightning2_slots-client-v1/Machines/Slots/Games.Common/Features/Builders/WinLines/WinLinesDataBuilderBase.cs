/*
 * Builds a WinLineDto for win lines whose icons are given as flat grid positions, decoding each
 * position as reel = index % ReelCount and row = index / ReelCount and reading the icon id from
 * viewReels[reel][row]. OnInitialize caches the first engine, config, line model and slot
 * parameters, then creates a LineConfigBuilderContainer and fills it through the virtual
 * LineConfigBuilderContainerConfigure. BuildWinLineDto asks that container for the blink config,
 * using a context built from the slot state and IsIconBatch. Wild icons that fill a whole reel get
 * a reel-sized frame instead of a symbol frame.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using Evtero.Graphics.Primitives;
using Evtero.Polyline;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    public abstract class WinLinesDataBuilderBase : FeatureDataBuilderBase
    {
        protected SlotStateProvider SlotStateProvider;
        protected ReelEngine ReelEngine;
        protected IGameConfig GameConfig;
        protected ILineModel LineModel;
        protected SlotParams SlotParams;
        /// <summary>
        /// Created anew on each OnInitialize, so builders registered before that point are lost.
        /// </summary>
        protected LineConfigBuilderContainer LineConfigBuilderContainer;
        private IReelSoundModel _regularSpinSoundModel;
        private IReelSoundModel _freeSpinSoundModel;

        public abstract override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext);

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (WinLineDto)featureModelDto;
        }

        /// <summary>
        /// Only index 0 of each list is used, and indexing throws if a list is empty.
        /// </summary>
        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            var initializeContext = featureInitializeContext;
            SlotStateProvider = initializeContext.SlotStateProvider;
            ReelEngine = initializeContext.ReelEngines[0];
            GameConfig = initializeContext.GameConfigs[0];
            _regularSpinSoundModel = initializeContext.RegularSpinSoundModel;
            _freeSpinSoundModel = initializeContext.FreeSpinSoundModel;
            LineModel = initializeContext.LineModels[0];
            SlotParams = initializeContext.SlotParameters[0];
            LineConfigBuilderContainer = new LineConfigBuilderContainer();
            // Must come after GameConfig is assigned, because the default builders read its
            // free-spin and regular configs.
            LineConfigBuilderContainerConfigure();
        }

        /// <summary>
        /// Both default builders require IsIconBatch to be false, so when an override of
        /// IsIconBatch returns true, GetLineConfigInfoBuilder throws unless this method is
        /// overridden to register a matching builder.
        /// </summary>
        protected virtual void LineConfigBuilderContainerConfigure()
        {
            LineConfigBuilderContainer.AddBuilder("FreeSpinLineConfigBuilder", c => c.IsFreeSpin && !c.IsIconBatch,
                new DefaultLineConfigInfoBuilder(GameConfig.FreeSpinConfig));

            LineConfigBuilderContainer.AddBuilder("RegularSpinLineConfigBuilder", c => !c.IsFreeSpin && !c.IsIconBatch,
                new DefaultLineConfigInfoBuilder(GameConfig.RegularSpinConfig));
        }

        /// <summary>
        /// Collects the payline shape of every non-special line, shifted from 1-based to 0-based,
        /// and the extra icon animations of every line, special lines included, into one item.
        /// </summary>
        protected virtual AnimationLinesDataItem CreateAnimationAllLinesDataItem(IReadOnlyList<Line> winLines,
            IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var animationLinesDataItem = new AnimationLinesDataItem();
            for (int i = 0; i < winLines.Count; i++)
            {
                var line = winLines[i];
                if (line.LineIndex != 0)
                {
                    animationLinesDataItem.LinesBatch.Add(LineModel.GetLine(winLines[i].LineIndex - 1));
                }
                AddAdditionalIconsBatches(animationLinesDataItem, line.IconsIndexes, viewReels);
            }
            return animationLinesDataItem;
        }

        protected virtual void AddAdditionalIconsBatches(AnimationLinesDataItem animationAllLinesDataItem,
            IReadOnlyList<int> icons, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            // Passes the list's Contains as the filter, so only icons whose id is in that list are
            // animated.
            AddIconsAnimations(animationAllLinesDataItem, icons, viewReels,
                GetAdditionalIconsToAnimateInGeneralWin().Contains);
        }

        /// <summary>
        /// Wild icons by default; override to animate more or other icons in the general win.
        /// </summary>
        protected virtual List<int> GetAdditionalIconsToAnimateInGeneralWin()
        {
            return SlotParams.WildIcons;
        }

        protected IFeatureModelDto BuildWinLineDto(IResponseFeatureContext featureContext,
            List<AnimationLinesDataItem> animationFramedLinesDataItems, AnimationLinesDataItem animationAllLinesDataItem)
        {
            WinLineDto resultDto = null;
            if (animationFramedLinesDataItems.Count > 0)
            {
                // Free-spin state here is the slot state provider's state, not the response's.
                var context = new LineConfigContext(IsFreespinSlotState(), IsIconBatch(animationAllLinesDataItem.IconsBatch));
                var lineConfigInfo = LineConfigBuilderContainer.GetLineConfigInfoBuilder(context);
                resultDto = CreateWinLineDto(animationAllLinesDataItem, animationFramedLinesDataItems, featureContext,
                    lineConfigInfo);
            }
            return resultDto;
        }

        protected virtual WinLineDto CreateWinLineDto(AnimationLinesDataItem animationAllLinesDataItem,
            IReadOnlyList<AnimationLinesDataItem> animationLinesDataItems, IResponseFeatureContext featureContext,
            LineConfigInfo lineConfigInfo)
        {
            return new WinLineDto(animationAllLinesDataItem, animationLinesDataItems, string.Empty, lineConfigInfo, GetSoundModel());
        }

        /// <summary>
        /// Example: with ReelCount 5, position 12 decodes to reel 2 and row 2. A position already
        /// in the batch is skipped, so overlapping lines animate each cell once.
        /// </summary>
        protected void AddIconsAnimations(AnimationLinesDataItem linesDataItem, IReadOnlyList<int> icons,
            IReadOnlyList<IReadOnlyList<int>> viewReels, Func<int, bool> conditionalFunc = null)
        {
            foreach (var icon in icons)
            {
                var reelIndex = icon % ReelEngine.ReelConfig.ReelCount;
                var lineIndex = icon / ReelEngine.ReelConfig.ReelCount;
                var iconId = viewReels[reelIndex][lineIndex];
                if (conditionalFunc == null || conditionalFunc(iconId))
                {
                    if (linesDataItem.IconsBatch.FindIndex(index => index.Line == lineIndex && index.Reel == reelIndex) == -1)
                    {
                        linesDataItem.IconsBatch.Add(new IconIndex(reelIndex, lineIndex, iconId, true));
                    }
                }
            }
        }

        /// <summary>
        /// For each icon, a wild whose WildSize equals the reel height gets a reel bound frame and
        /// an IconIndex flagged false, while every other icon gets a symbol frame flagged true;
        /// each frame outline is cut from the payline, and the white remainder is added last.
        /// Example: with 3-row reels and WildSize 3 a wild takes the reel branch, and with WildSize
        /// 1 it takes the symbol branch.
        /// </summary>
        protected AnimationLinesDataItem GetAnimationLinesDataItem(IReadOnlyList<int> iconsIndexes,
            IReadOnlyList<IReadOnlyList<int>> viewReels, int winLineIndex)
        {
            var lineData = LineModel.GetLineData(winLineIndex);
            var linePointsColor = LineModel.GetLine(winLineIndex).Line.Vertices[0].Color;
            var lineWidth = LineModel.GetLine(winLineIndex).Line.Width;

            var animationLinesDataItem = new AnimationLinesDataItem();

            foreach (var icon in iconsIndexes)
            {
                var reelIndex = icon % ReelEngine.ReelConfig.ReelCount;
                var lineIndex = icon / ReelEngine.ReelConfig.ReelCount;
                var iconId = viewReels[reelIndex][lineIndex];

                if (SlotParams.WildIcons.Contains(iconId) && SlotParams.WildSize == viewReels[reelIndex].Count)
                {
                    animationLinesDataItem.IconsBatch.Add(new IconIndex(reelIndex, lineIndex, iconId, false));
                    // This recolours the shared reel bound line in LineModel, and the colour stays
                    // on that object after the call.
                    LineModel.GetReelBoundLine(reelIndex, icon).Color = linePointsColor;
                    lineData = PolylineExcluder.Exclude(lineData, LineModel.GetReelBoundLineData(reelIndex, icon));
                    animationLinesDataItem.LinesBatch.Add(new ColoringLine(linePointsColor,
                        LineModel.GetReelBoundLine(reelIndex, icon).Line));
                }
                else
                {
                    animationLinesDataItem.IconsBatch.Add(new IconIndex(reelIndex, lineIndex, iconId, true));
                    LineModel.GetSymbolBoundLine(icon).Color = linePointsColor;
                    lineData = PolylineExcluder.Exclude(lineData, GetSymbolBoundLineData(icon, reelIndex));
                    animationLinesDataItem.LinesBatch.Add(new ColoringLine(linePointsColor,
                        GetSymbolBoundLine(icon, reelIndex).Line));
                }
            }
            // Whatever remains of the payline after all the cuts is drawn in white, on top of the
            // coloured frames.
            animationLinesDataItem.LinesBatch.Add(new ColoringLine(Color.White, new Polyline(lineData.Points, lineWidth, false)));
            return animationLinesDataItem;
        }

        /// <summary>
        /// Defaults useColorOfFirstIcon to true, and icons that fail conditionalFunc get no frame
        /// at all.
        /// </summary>
        protected void AddIconsFrames(AnimationLinesDataItem linesDataItem, IReadOnlyList<int> icons,
            IReadOnlyList<IReadOnlyList<int>> viewReels, Func<int, bool> conditionalFunc = null,
            bool useColorOfFirstIcon = true)
        {
            for (int i = 0; i < icons.Count; i++)
            {
                var iconIndex = icons[i];
                var reelIndex = iconIndex % ReelEngine.ReelConfig.ReelCount;
                var lineIndex = iconIndex / ReelEngine.ReelConfig.ReelCount;
                var iconId = viewReels[reelIndex][lineIndex];

                if (conditionalFunc == null || conditionalFunc(iconId))
                {
                    linesDataItem.LinesBatch.Add(CreateColoringLine(icons, i, iconId, viewReels, useColorOfFirstIcon));
                }
            }
        }

        /// <summary>
        /// The base version draws a yellow symbol frame and ignores the icon id, the view reels and
        /// the colour flag, which exist for overrides.
        /// </summary>
        protected virtual ColoringLine CreateColoringLine(IReadOnlyList<int> icons, int currentIconPositionIndex,
            int currentIconDrawId, IReadOnlyList<IReadOnlyList<int>> viewReels, bool useColorOfFirstIcon = true)
        {
            return new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(icons[currentIconPositionIndex]).Line);
        }

        protected virtual bool IsSpecialLine(int iconId)
        {
            return SlotParams.ScatterIcons.Contains(iconId) || SlotParams.BonusIcons.Contains(iconId);
        }

        protected IReelSoundModel GetSoundModel()
        {
            return IsFreespinSlotState() ? _freeSpinSoundModel : _regularSpinSoundModel;
        }

        /// <summary>
        /// Autospins also count as free-spin state, so the free-spin sound model and the free-spin
        /// blink config are chosen during autospins.
        /// </summary>
        protected virtual bool IsFreespinSlotState()
        {
            return SlotStateProvider.IsAutospins || SlotStateProvider.IsFreespins;
        }

        /// <summary>
        /// The base version never reports an icon batch, so only the two default builders can
        /// match.
        /// </summary>
        protected virtual bool IsIconBatch(IReadOnlyList<IconIndex> iconBatch)
        {
            return false;
        }

        /// <summary>
        /// reelIndex is unused here and is passed only for overrides.
        /// </summary>
        protected virtual ColoringLine GetSymbolBoundLine(int iconIndex, int reelIndex)
        {
            return LineModel.GetSymbolBoundLine(iconIndex);
        }

        protected virtual PolylinePoints GetSymbolBoundLineData(int iconIndex, int reelIndex)
        {
            return LineModel.GetSymbolBoundLineData(iconIndex);
        }
    }
}
