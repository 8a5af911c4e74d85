/*
 * Builds timed reel actions for a sticky-icons feature, offering six named sets that each read the
 * current StickyIconsCombinationFeatureModelDto and return a parallel action with one deferred
 * step per icon. OnInitialize must run before any set is built, because it stores the reel
 * engines, the log writer and one StickyIconsAnimator per engine, all selected by the icon's game
 * field index. The stick sets create sticky entities on a reel engine. Play, stop and duration
 * later find those entities again by reel and line, logging and skipping any cell where none
 * exists. Hide and show act instead on the stopped entity lying under the sticky icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ActionSources
{
    internal class StickyIconsFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// When true, Play, Hide and Show only handle icons flagged IsInWinline; Stop and the stick
        /// sets ignore this flag and process every icon they are given.
        /// </summary>
        private readonly bool _inWinlines;
        /// <summary>
        /// -1 means each new sticky entity copies the icon index stopped at its cell; any other
        /// value is used for every sticky entity created.
        /// </summary>
        private readonly int _stickyIconIndex;
        /// <summary>
        /// SetVisibleForEntity changes visibility only when the stopped icon index at the cell
        /// equals this value.
        /// </summary>
        private readonly int _hidingIconIndex;
        private IReadOnlyList<ReelEngine> _reelEngines;
        /// <summary>
        /// Built in the same order as _reelEngines, so one game field index selects both the engine
        /// and its animator.
        /// </summary>
        private IReadOnlyList<StickyIconsAnimator> _iconsAnimators;
        private IFeatureBuilderLogWriter _featureBuilderLogWriter;


        public StickyIconsFeatureActionSource(bool inWinlines = true, int stickyIconIndex = -1, int hidingIconIndex = -1)
        {
            _inWinlines = inWinlines;
            _stickyIconIndex = stickyIconIndex;
            _hidingIconIndex = hidingIconIndex;
        }

        /// <summary>
        /// Maps set names to builders. "Stick On Set" creates entities only for NewStickyIcons,
        /// while "Recovery Set" recreates them for every entry in StickyIcons.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>()
            {
                {"Stick On Set", StickIconsAction},
                {"Recovery Set", RestoreStickIconsAction},
                {"Play Set", PlayStickyIconsAnimationAction},
                {"Stop Set", StopStickyIconsAnimationAction},
                {"Hide Set", HideIconsUnderStickyAnimationAction},
                {"Show Set", ShowIconsUnderStickyAnimationAction},
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _reelEngines = featureInitializeContext.ReelEngines;
            _featureBuilderLogWriter = featureInitializeContext.FeatureLogWriter;
            // ToList creates every animator once, here, rather than on each enumeration.
            _iconsAnimators = _reelEngines.Select(engine => new StickyIconsAnimator(engine)).ToList();
        }

        private AbstractIntervalAction PlayStickyIconsAnimationAction(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionInitializeContext)
        {
            // The cast throws if the current view DTO is of another type; every set builder in
            // this class makes the same assumption.
            var dto = (StickyIconsCombinationFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var icon in dto.StickyIcons)
            {
                // Equivalent to !_inWinlines || icon.IsInWinline. With the default true, an icon
                // outside a win line gets neither an animation nor a delay.
                if (!_inWinlines || (_inWinlines && icon.IsInWinline))
                {
                    actionBuilder.Add(
                        new FuncIntervalAction(() => TryStartAnimation(icon.ReelLinePositionIconInfo.GameFieldIndex,
                            icon.ReelLinePositionIconInfo.ReelIndex, icon.ReelLinePositionIconInfo.LineIndex), true));
                    // Because the duration is read at build time, it reflects the sticky entity
                    // that exists then. If the entity is created later, this yields 0 and writes a
                    // log entry, even if the start call later succeeds.
                    actionBuilder.Add(new DelayAction(TryGetAnimationDuration(
                        icon.ReelLinePositionIconInfo.GameFieldIndex, icon.ReelLinePositionIconInfo.ReelIndex,
                        icon.ReelLinePositionIconInfo.LineIndex)));
                }
            }

            return actionBuilder.Build();
        }

        private Entity GetStickyIconEntity(int gameFieldIndex, int reel, int line)
        {
            var lineIdx = _reelEngines[gameFieldIndex].EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            var reelIdx = _reelEngines[gameFieldIndex].EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            return _reelEngines[gameFieldIndex].EntitiesEngine.GetStickyEntities().Array.FirstOrDefault(e =>
                e.Get<int>(lineIdx) == line && e.Get<int>(reelIdx) == reel);
        }
        
        /// <summary>
        /// Mirrors TryStartAnimation. A missing sticky entity is logged and ignored, so stopping
        /// never fails on an empty cell.
        /// </summary>
        private void TryStopAnimation(int gameFieldIndex, int reel, int line)
        {
            var entity = GetStickyIconEntity(gameFieldIndex, reel, line);

            if (entity == null)
            {
                _featureBuilderLogWriter.WriteToLog(string.Empty,
                    $"StickyIconsFeature: entity is null for gameField {gameFieldIndex} reel {reel} line {line}, on try stop animation");
                return;
            }
 
            // The entity's DrawableIndex component tells the animator which drawable to stop at
            // this reel and line.
            _iconsAnimators[gameFieldIndex].StopAnimation(reel, line, entity.Get<int>(_reelEngines[gameFieldIndex].EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex)));
        }

        private void TryStartAnimation(int gameFieldIndex, int reel, int line)
        {
            var entity = GetStickyIconEntity(gameFieldIndex, reel, line);

            if (entity == null)
            {
                _featureBuilderLogWriter.WriteToLog(string.Empty,
                    $"StickyIconsFeature: entity is null for gameField {gameFieldIndex} reel {reel} line {line}, on try start animation");
                return;
            }

            _iconsAnimators[gameFieldIndex].StickOnAnimation(reel, line, entity.Get<int>(_reelEngines[gameFieldIndex].EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex)));
        }

        /// <summary>
        /// Returns 0 and logs when no sticky entity is found. Otherwise the cast to int drops any
        /// fractional part of the animator's duration.
        /// </summary>
        private int TryGetAnimationDuration(int gameFieldIndex, int reel, int line)
        {
            var entity = GetStickyIconEntity(gameFieldIndex, reel, line);

            if (entity == null)
            {
                _featureBuilderLogWriter.WriteToLog(string.Empty,
                    $"StickyIconsFeature: entity is null for gameField {gameFieldIndex} reel {reel} line {line}, on try get animation duration animation");
                return 0;
            }

            return (int)_iconsAnimators[gameFieldIndex]
                .GetAnimationDuration(entity.Get<int>(_reelEngines[gameFieldIndex].EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex)));
        }

        private AbstractIntervalAction StopStickyIconsAnimationAction(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionInitializeContext)
        {
            var dto = (StickyIconsCombinationFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            // Unlike Play, this ignores _inWinlines, so it also stops icons whose animation was
            // never started.
            foreach (var icon in dto.StickyIcons)
            {
                actionBuilder.Add(
                    new FuncIntervalAction(() => TryStopAnimation(icon.ReelLinePositionIconInfo.GameFieldIndex,
                        icon.ReelLinePositionIconInfo.ReelIndex, icon.ReelLinePositionIconInfo.LineIndex), true));
            }

            return actionBuilder.Build();
        }

        private AbstractIntervalAction StickIconsAction(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionInitializeContext)
        {
            var dto = (StickyIconsCombinationFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            // Only the icons that became sticky in this step are created.
            return StickIconsOnReelAction(dto.NewStickyIcons);
        }

        private AbstractIntervalAction RestoreStickIconsAction(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionInitializeContext)
        {
            var dto = (StickyIconsCombinationFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            // Recreates every sticky icon listed in the DTO, which rebuilds the sticky state from
            // the model alone.
            return StickIconsOnReelAction(dto.StickyIcons);
        }

        private AbstractIntervalAction StickIconsOnReelAction(IEnumerable<StickyIconsCombinationInfo> stickyIcons)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var stickyIconsCombinationInfo in stickyIcons)
            {
                // Entity creation is deferred until the action runs, and the created entity is
                // discarded.
                actionBuilder.Add(new FuncIntervalAction(() =>
                {
                    CreateStickyIconEntity(stickyIconsCombinationInfo);
                }, true));
            }

            return actionBuilder.Build();
        }

        private Entity CreateStickyIconEntity(StickyIconsCombinationInfo stickyIconsCombinationInfo)
        {
            // With _stickyIconIndex 7, every sticky entity uses icon 7. With -1, it uses whatever
            // icon index stopped at that reel and line.
            var stickyEntityIndex = _stickyIconIndex != -1 ? _stickyIconIndex : GetStoppedIconIndex(stickyIconsCombinationInfo);

            return _reelEngines[stickyIconsCombinationInfo.ReelLinePositionIconInfo.GameFieldIndex].CreateStickyIconEntity(
                stickyIconsCombinationInfo.ReelLinePositionIconInfo.ReelIndex,
                stickyIconsCombinationInfo.ReelLinePositionIconInfo.LineIndex, stickyEntityIndex);
        }

        /// <summary>
        /// Asks the icon's own game field engine for the index of the icon stopped at this reel and
        /// line.
        /// </summary>
        private int GetStoppedIconIndex(StickyIconsCombinationInfo stickyIconsCombinationInfo)
        {
            return _reelEngines[stickyIconsCombinationInfo.ReelLinePositionIconInfo.GameFieldIndex].GetStopedIconIndex(
                stickyIconsCombinationInfo.ReelLinePositionIconInfo.ReelIndex,
                stickyIconsCombinationInfo.ReelLinePositionIconInfo.LineIndex);
        }

        private AbstractIntervalAction HideIconsUnderStickyAnimationAction(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionInitializeContext)
        {
            return ChangeIconsVisibility(featureBuilderViewInfo, false);
        }

        private AbstractIntervalAction ShowIconsUnderStickyAnimationAction(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionInitializeContext)
        {
            return ChangeIconsVisibility(featureBuilderViewInfo, true);
        }

        /// <summary>
        /// Shared by Hide and Show. It applies the same _inWinlines filter as Play, and each
        /// matching icon gets one deferred visibility change.
        /// </summary>
        private AbstractIntervalAction ChangeIconsVisibility(IFeatureBuilderViewInfo featureBuilderViewInfo, bool isVisible)
        {
            var dto = (StickyIconsCombinationFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var icon in dto.StickyIcons)
            {
                if (!_inWinlines || (_inWinlines && icon.IsInWinline))
                {
                    actionBuilder.Add(new FuncIntervalAction(() =>
                    {
                        SetVisibleForEntity(icon, isVisible);
                    }, true));
                }
            }

            return actionBuilder.Build();
        }

        private void SetVisibleForEntity(StickyIconsCombinationInfo icon, bool isVisible)
        {
            // Uses the stopped entity at the cell, not the sticky entity, so it is the icon
            // underneath whose visibility changes.
            var entity = _reelEngines[icon.ReelLinePositionIconInfo.GameFieldIndex].GetStopedEntity(
                icon.ReelLinePositionIconInfo.ReelIndex,
                icon.ReelLinePositionIconInfo.LineIndex);

            var iconIndex = GetStoppedIconIndex(icon);
            
            // A null entity, or a stopped icon other than _hidingIconIndex, is skipped silently,
            // with no log entry as there is for the sticky lookups.
            if (entity != null && iconIndex == _hidingIconIndex)
            {
                _reelEngines[icon.ReelLinePositionIconInfo.GameFieldIndex].SetVisible(entity, isVisible);
            }
        }
    }
}
