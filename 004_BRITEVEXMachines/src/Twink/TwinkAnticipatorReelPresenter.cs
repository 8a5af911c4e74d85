/*
 * Plays a per-icon "twink" animation over featured icons when a reel event arrives. Init stores
 * the holder and dispatcher, and StartAnim builds a GameFieldPresenter from the anticipator
 * scene-object resource. Each per-reel call shows an animation on the qualifying icons, plays
 * "show", and hides it again, dispatching events that hide and restore the reel icon around
 * playback. EndAnim disposes the GameFieldPresenter. If no GameFieldPresenter has been created,
 * the per-reel and end calls return empty actions. Subclasses choose which trigger runs the
 * per-reel animation and may narrow the icons.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using Evtero.Scene.V3;
using System;
using System.Linq;
using Evtero.Actions.Interval;
using Linq.Extras;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldIconsComponents;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.TimeScale;
using BRITEVEX.SlotEventDispatcher;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Twink
{
    public abstract class TwinkAnticipatorReelPresenterBase : IAnticipatorPresenter
    {
         private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TwinkAnticipatorReelPresenterBase));

        /// <summary>
        /// The same path the action source uses, and it disposes this resource after the
        /// presenters' end actions.
        /// </summary>
        private const string RootResourceAlias = "slot/anticipators/scene.object";

        private ContainerNode _featureHolder;
        
        /// <summary>
        /// Format string for GetResourceKey, where {0} is the anticipator id, {1} the game field
        /// index, {2} the reel index and {3} the icon id. With the default, reel 2 and icon 7 give
        /// "twink_reel_2_iconid_7".
        /// </summary>
        private readonly string _anticipatorPattern;
        /// <summary>
        /// Null accepts every anticipator id; otherwise events whose id is not listed are skipped.
        /// </summary>
        private readonly int[] _anticipatorsIds;

        /// <summary>
        /// Null until StartAnim finds the resource instance, and while null the per-reel and end
        /// animations are skipped.
        /// </summary>
        private GameFieldPresenter.GameFieldPresenter _gameFieldPresenter;

        private ISlotEventDispatcher _eventDispatcher;


        protected TwinkAnticipatorReelPresenterBase(
            string anticipatorPattern = "twink_reel_{2}_iconid_{3}",
            int[] anticipatorsIds = null)
        {
            _anticipatorPattern = anticipatorPattern;
            _anticipatorsIds = anticipatorsIds;
        }
        
        public void Init(BaseAnticipatorInitContext context)
        {
            // The cast throws InvalidCastException if the context's holder is not a ContainerNode.
            _featureHolder = (ContainerNode) context.AnticipatorHolder;
            _eventDispatcher = context.EventDispatcher;
        }

        /// <summary>
        /// The GameFieldPresenter is created and initialized while the action is built, not when it
        /// plays, and the returned action is empty. If the instance is missing, only an info log is
        /// written and the field keeps its previous value.
        /// </summary>
        public virtual AbstractIntervalAction StartAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(RootResourceAlias);
            
            if (resourceReference?.Instance != null)
            {
                _gameFieldPresenter = new GameFieldPresenter.GameFieldPresenter(
                actionFeatureContext.PositionOnReelsDto,
                _featureHolder,
                new ReferenceResourceProvider(resourceReference.Instance));
            
                _gameFieldPresenter.Init();
            }
            else
            {
                Log.Info($"resourceReference.Instance by path {RootResourceAlias} is null");
            }
            
            return new EmptyIntervalAction();
        }

        public virtual AbstractIntervalAction EndAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            if (_gameFieldPresenter == null)
            {
                return new EmptyIntervalAction();
            }
            
            // The dispose action is wrapped in a series builder and returned, so disposal happens
            // when the caller plays it.
            var seriesActionBuilder = SeriesActionBuilder.CreateActionBuilder();
            
            seriesActionBuilder.Add(_gameFieldPresenter.Dispose());
            
            return seriesActionBuilder.Build();
        }

        public abstract AbstractIntervalAction EachReelAnim(
                int gameFieldIndex,
                int stoppedReelIndex,
                IFeatureBuilderViewInfo featureBuilderViewInfo,
                IActionFeatureContext actionFeatureContext,
                ReelEventTrigger reelEventTrigger);

        /// <summary>
        /// For each event list, the entry at stoppedReelIndex is used, along with its state at that
        /// same index (for reel 2, events[2].States[2]). An event is skipped if its id is filtered
        /// out, it has no icons after FilterIconInfos, or its state is deactivated. The cast throws
        /// if the current view DTO is not an AnticipationModelDto.
        /// </summary>
        protected virtual AbstractIntervalAction EachReelAnimInternal(int gameFieldIndex, int stoppedReelIndex, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            if (_gameFieldPresenter == null)
            {
                return new EmptyIntervalAction();
            }
            
            var anticipationRoundSecurityFeature = (AnticipationModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var anticipationEvents in anticipationRoundSecurityFeature.AnticipationEventsOriginList)
            {
                var anticipatorId = anticipationEvents[stoppedReelIndex].AnticipatorId;

                if (_anticipatorsIds != null 
                    && _anticipatorsIds.IndexOf(anticipatorId) == -1)
                {
                    continue;
                }
                
                var anticipatorState = anticipationEvents[stoppedReelIndex].States[stoppedReelIndex];
                var filteredIcons = FilterIconInfos(anticipatorState.FeaturedIconInfos);
                bool isDeactivate = anticipatorState.LowLevelData.IsDeactivate;
                
                if (!filteredIcons.Any() || isDeactivate) 
                {
                    continue;
                }
                
                foreach (var iconInfo in filteredIcons)
                {
                    var resourceKey = GetResourceKey(anticipatorId, iconInfo);

                    // For each icon, this series shows the animation at the icon, hides the reel
                    // icon, plays "show" to completion, restores the reel icon, and removes the
                    // animation. Icons and events run in parallel with each other.
                    var hideIconBuilder = SeriesActionBuilder.CreateActionBuilder();
                    hideIconBuilder.Add(_gameFieldPresenter.Show(resourceKey, iconInfo));
                    hideIconBuilder.Add(new DispatchEventAction(_eventDispatcher, new IconInfosEvent("HideIconOnReelEventId", iconInfo), true));
                    hideIconBuilder.Add(
                        _gameFieldPresenter.PlayAndWaitAll(resourceKey, "show"));
                    hideIconBuilder.Add(new DispatchEventAction(_eventDispatcher, new IconInfosEvent("ShowIconOnReelEventId", iconInfo), true));
                    
                    hideIconBuilder.Add(
                        _gameFieldPresenter.Hide(iconInfo));
                    
                    actionBuilder.Add(hideIconBuilder.Build());
                }
            }
            
            return actionBuilder.Build();
        }
        
        /// <summary>
        /// Hook for subclasses; by default all icons are kept. The result must not be null, because
        /// Any() is called on it.
        /// </summary>
        protected virtual ReelLinePositionIconInfo[] FilterIconInfos(ReelLinePositionIconInfo[] featuredIconInfos)
        {
            return featuredIconInfos;
        }
        
        private string GetResourceKey(int anticipatorId, ReelLinePositionIconInfo positionInfo)
        {
            // string.Format is given four arguments, so the pattern can use any of {0} to {3}; a
            // higher index throws FormatException.
            return string.Format(_anticipatorPattern, anticipatorId, positionInfo.GameFieldIndex, positionInfo.ReelIndex, positionInfo.IconId);
        }
    }
}
