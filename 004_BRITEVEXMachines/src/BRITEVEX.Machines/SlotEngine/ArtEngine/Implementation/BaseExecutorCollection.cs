/*
 * Builds a map of art-engine executor factories from data-builder configuration. Init stores the
 * shared services once; GetExecutorMap then runs a ConfAnimationParser over the given builder with
 * those services and copies its executor factories into a new ExecutorMap, skipping the names in
 * NotBaseExecutors.
 */
using System.Collections.Generic;
using EventBus;
using Evtero;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.Builders;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class BaseExecutorCollection
    {
        /// <summary>
        /// Factory names kept out of the base map: control-flow containers, server requests, reel,
        /// icon and feature steps.
        /// </summary>
        private static readonly HashSet<string> NotBaseExecutors = new HashSet<string>
        {
            "series", "parallel", "loop",
            "requestStartBonusGame", "requestClickMinigameItem", "requestClickBonusItem",
            "changeReelPosition", "startFeature", "iconReplacer", "changeIconVisibility", "noWinLine", "iconAnimation",
        };

        private IFramePulse _pulse;
        private ResourceManager _resourceManager;
        private IViewContext _viewContext;
        private AnimationRepository _animationRepository;
        private IEventBusService _eventBus;
        private MachinePopupSharingSettings _machinePopupSharingSettings;

        public void Init(IFramePulse pulse, ResourceManager resourceManager, IViewContext viewContext,
            AnimationRepository animationRepository, IEventBusService eventBus, UserSettingsProvider machinePopupSharingSettings)
        {
            _pulse = pulse;
            _resourceManager = resourceManager;
            _viewContext = viewContext;
            _animationRepository = animationRepository;
            _eventBus = eventBus;
            // Sharing settings are wrapped only when a provider is given; otherwise the parser
            // receives null.
            _machinePopupSharingSettings = machinePopupSharingSettings != null
                ? new MachinePopupSharingSettings(machinePopupSharingSettings)
                : null;
        }

        public ExecutorMap GetExecutorMap(IDataBuilder builder)
        {
            // A builder that is not a DataBuilder reaches the parser as null through the as cast.
            var parser = new ConfAnimationParser(builder as DataBuilder);
            // The parser gets only the services stored by Init; the remaining arguments are passed
            // as 0 or null.
            parser.Init(0, _pulse, _resourceManager, null, null, _viewContext, _animationRepository, _eventBus,
                null, null, null, null, null, _machinePopupSharingSettings);

            // The new map carries the same pulse, resources and repository that the factories were
            // created with.
            var map = new ExecutorMap(_pulse, _resourceManager, _animationRepository);
            foreach (var item in parser.ExecutorMap)
            {
                // Each excluded key is dropped; every other parser entry is copied over, with
                // later keys replacing earlier ones.
                if (!NotBaseExecutors.Contains(item.Key))
                    map.Add(item.Key, item.Value);
            }

            return map;
        }
    }
}
