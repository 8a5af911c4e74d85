/*
 * Turns the icon combinations of a spin response into a WinLineDto that describes which frames,
 * line segments and icon animations to play. OnInitialize must run first because it caches the
 * first game config, line model and slot parameters plus both sound models, and every helper reads
 * those fields. Subclasses implement CustomCalculateModelDto with the protected helpers:
 * GetAnimationLinesDataItem builds one item per win line, AddIconsFrames and AddIconsAnimations
 * add frames and icon animations, and BuildWinLineDto wraps the result with blink settings and a
 * sound model. Free-spin state comes from the response's Spin.WasFreeSpin, and a grid cell is
 * addressed row-major as LineIndex * SlotColumns + ReelIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Graphics;
using Evtero.Graphics.Primitives;
using Evtero.Polyline;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination;
using BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination.Contract;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    public abstract class WinLinesCombinationDataBuilderBase : FeatureDataBuilderBase
    {
        /// <summary>
        /// Supplies, per response, the icon ids that also get animated in the all-lines item
        /// through AddAdditionalIconsBatches.
        /// </summary>
        protected readonly IIconsProvider IconsOnGeneralWin;
        protected SlotStateProvider SlotStateProvider;
        protected IGameConfig GameConfig;
        protected ILineModel LineModel;
        protected SlotParams SlotParams;
        private IReelSoundModel _regularSpinSoundModel;
        private IReelSoundModel _freeSpinSoundModel;

        public abstract override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext);

        protected WinLinesCombinationDataBuilderBase(IIconsProvider iconsOnGeneralWin)
        {
            // A null provider is replaced with a DefaultIconsProvider built from an empty id
            // array, so IconsOnGeneralWin is never null.
            IconsOnGeneralWin = iconsOnGeneralWin ?? new DefaultIconsProvider(new int[0]);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // The model DTO has to be a WinLineDto, or the cast throws InvalidCastException; a
            // null DTO passes through as null.
            return (WinLineDto) featureModelDto;
        }

        /// <summary>
        /// First() throws InvalidOperationException if any of these lists is empty, and only the
        /// first entry of each list is used.
        /// </summary>
        protected override void OnInitialize(IFeatureInitializeDataContext initializeContext)
        {
            SlotStateProvider = initializeContext.SlotStateProvider;
            GameConfig = initializeContext.GameConfigs.First();
            _regularSpinSoundModel = initializeContext.RegularSpinSoundModel;
            _freeSpinSoundModel = initializeContext.FreeSpinSoundModel;
            LineModel = initializeContext.LineModels.First();
            SlotParams = initializeContext.SlotParameters.First();
        }

        protected IFeatureModelDto BuildWinLineDto(IResponseFeatureContext featureContext,
            List<AnimationLinesDataItem> animationFramedLinesDataItems, AnimationLinesDataItem animationAllLinesDataItem)
        {
            WinLineDto resultDto = null;
            // When there are no per-line items, the method returns null and builds no DTO.
            if (animationFramedLinesDataItems.Count > 0)
            {
                // Blink duration and iteration count come from the free-spin or the regular
                // config, depending on whether the response was a free spin.
                var lineConfigInfo = IsFreespin(featureContext)
                    ? new LineConfigInfo(GameConfig.FreeSpinConfig.BlinkDuration,
                        GameConfig.FreeSpinConfig.BlinkIterations)
                    : new LineConfigInfo(GameConfig.RegularSpinConfig.BlinkDuration,
                        GameConfig.RegularSpinConfig.BlinkIterations);
                resultDto = CreateWinLineDto(animationAllLinesDataItem, animationFramedLinesDataItems, featureContext, lineConfigInfo);
            }
            return resultDto;
        }

        protected WinLineDto CreateWinLineDto(AnimationLinesDataItem animationAllLinesDataItem,
            IReadOnlyList<AnimationLinesDataItem> animationLinesDataItems, IResponseFeatureContext featureContext, LineConfigInfo lineConfigInfo)
        {
            return new WinLineDto(animationAllLinesDataItem, animationLinesDataItems, string.Empty,
                lineConfigInfo, GetSoundModel(featureContext));
        }

        /// <summary>
        /// Adds an animated IconIndex for each icon that passes conditionalFunc (all icons when it
        /// is null), skipping grid cells whose line and reel are already in the batch so a cell
        /// shared by several win lines is animated once.
        /// </summary>
        protected void AddIconsAnimations(AnimationLinesDataItem linesDataItem, IReadOnlyList<ReelLinePositionIconInfo> iconsInLine, Func<int, bool> conditionalFunc = null)
        {
            foreach (var icon in iconsInLine)
            {
                if (conditionalFunc == null || conditionalFunc(icon.IconId))
                {
                    if (linesDataItem.IconsBatch.FindIndex(index => index.Line == icon.LineIndex && index.Reel == icon.ReelIndex) == -1)
                    {
                        linesDataItem.IconsBatch.Add(new IconIndex(icon.ReelIndex, icon.LineIndex, icon.IconId, true));
                    }
                }
            }
        }

        protected virtual void AddAdditionalIconsBatches(AnimationLinesDataItem linesDataItem, IReadOnlyList<ReelLinePositionIconInfo> iconsInLine, global::BRITEVEX.Machines.Networking.Model.SpinResponseEx response)
        {
            // Gets the icon ids for this response and animates only the icons of this line whose
            // id is among them.
            var iconsOnGeneralWin = IconsOnGeneralWin.GetIconsIds(response);
            AddIconsAnimations(linesDataItem, iconsInLine, iconId => iconsOnGeneralWin.Contains(iconId));
        }

        /// <summary>
        /// Builds the item for one win line: each icon gets an animated IconIndex and a frame in
        /// the line's colour, and the frame's outline is cut out of the payline polyline, so the
        /// white remainder added last connects the frames without crossing them. Example: a
        /// three-icon win on a five-reel line gives three coloured frames plus one white polyline
        /// with three gaps.
        /// </summary>
        protected AnimationLinesDataItem GetAnimationLinesDataItem(IReadOnlyList<ReelLinePositionIconInfo> iconsInLine, int winLineIndex)
        {
            var lineData = LineModel.GetLineData(winLineIndex);
            // The colour of the line's first vertex is used as the colour for all of its icon
            // frames.
            var linePointsColor = LineModel.GetLine(winLineIndex).Line.Vertices[0].Color;
            var lineWidth = LineModel.GetLine(winLineIndex).Line.Width;

            var animationLinesDataItem = new AnimationLinesDataItem();

            foreach (var icon in iconsInLine)
            {
                animationLinesDataItem.IconsBatch.Add(new IconIndex(icon.ReelIndex, icon.LineIndex, icon.IconId, true));
                // This recolours the shared symbol bound line stored in LineModel, so the colour
                // stays set on that object after this call.
                LineModel.GetSymbolBoundLine(GetGameFieldPosition(icon)).Color = linePointsColor;
                // lineData is narrowed on each pass, with one frame outline removed per icon.
                lineData = PolylineExcluder.Exclude(lineData, GetSymbolBoundLineData(icon));
                animationLinesDataItem.LinesBatch.Add(new ColoringLine(linePointsColor, GetSymbolBoundLine(icon).Line));
            }
            animationLinesDataItem.LinesBatch.Add(new ColoringLine(Color.White, new Polyline(lineData.Points, lineWidth, false)));
            return animationLinesDataItem;
        }

        /// <summary>
        /// Unlike AddIconsAnimations, this does not skip duplicates: each icon that passes the
        /// filter adds its own frame entry.
        /// </summary>
        protected void AddIconsFrames(AnimationLinesDataItem linesDataItem, IReadOnlyList<ReelLinePositionIconInfo> iconsInLine,
            Func<int, bool> conditionalFunc = null, bool useColorOfIcon = false)
        {
            for (int i = 0; i < iconsInLine.Count; i++)
            {
                var icon = iconsInLine[i];
                if (conditionalFunc == null || conditionalFunc(icon.IconId))
                {
                    linesDataItem.LinesBatch.Add(CreateColoringLine(icon, useColorOfIcon, conditionalFunc));
                }
            }
        }

        /// <summary>
        /// With useColorOfIcon, icons that pass conditionalFunc get the colour from
        /// NoWinLinesUtils.GetBoundColor and the others get white; without it every frame is
        /// yellow.
        /// </summary>
        protected virtual ColoringLine CreateColoringLine(ReelLinePositionIconInfo icon, bool useColorOfIcon = false, Func<int, bool> conditionalFunc = null)
        {
            if (useColorOfIcon)
            {
                var color = Color.White;
                if ((conditionalFunc == null) || conditionalFunc(icon.IconId))
                    color = NoWinLinesUtils.GetBoundColor(icon.IconId, LineModel);
                return new ColoringLine(color, LineModel.GetSymbolBoundLine(GetGameFieldPosition(icon)).Line);
            }
            return new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(GetGameFieldPosition(icon)).Line);
        }

        /// <summary>
        /// A combination counts as special only on line id 0 and when its first icon is a scatter
        /// or bonus icon; First() throws on an empty Icons list.
        /// </summary>
        protected virtual bool IsSpecialLine(CombinationInfo winLine)
        {
            var iconId = winLine.Icons.First().IconId;
            return (winLine.LineId == 0) && (SlotParams.ScatterIcons.Contains(iconId) || SlotParams.BonusIcons.Contains(iconId));
        }

        protected IReelSoundModel GetSoundModel(IResponseFeatureContext featureContext)
        {
           return IsFreespin(featureContext) ? _freeSpinSoundModel : _regularSpinSoundModel;
        }

        /// <summary>
        /// Free-spin state comes from the response itself here, not from the slot state provider.
        /// </summary>
        protected bool IsFreespin(IResponseFeatureContext featureContext)
        {
            return featureContext.CurrentResponse.Spin.WasFreeSpin;
        }

        protected virtual ColoringLine GetSymbolBoundLine(ReelLinePositionIconInfo icon)
        {
            return LineModel.GetSymbolBoundLine(GetGameFieldPosition(icon));
        }

        protected virtual PolylinePoints GetSymbolBoundLineData(ReelLinePositionIconInfo icon)
        {
            return LineModel.GetSymbolBoundLineData(GetGameFieldPosition(icon));
        }

        /// <summary>
        /// Row-major cell index; for example, with SlotColumns 5, LineIndex 2 and ReelIndex 3 the
        /// index is 2 * 5 + 3 = 13.
        /// </summary>
        protected int GetGameFieldPosition(ReelLinePositionIconInfo icon)
        {
            return icon.LineIndex * SlotParams.SlotColumns + icon.ReelIndex;
        }
    }
}
