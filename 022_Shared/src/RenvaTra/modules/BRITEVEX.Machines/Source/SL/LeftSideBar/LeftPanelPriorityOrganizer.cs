/*
 * Tracks the lifecycle state of every left panel type and raises ShowPanel once the
 * highest-priority registered panel has been added. Each type starts as Unknown, becomes
 * Registered when announced, Added when its content arrives, and ShowedWithHighestPriority once
 * shown this way; removal returns it to Unknown. The priority order lives in LeftPanelSettings,
 * which picks the top panel passing a given filter. Bus events can raise one panel to top priority
 * or reset the priorities.
 */
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using System;
using System.Collections.Generic;
using XLog;

namespace BRITEVEX.LeftSideBar
{
    public class LeftPanelPriorityOrganizer : IDisposable
    {
        private const string TopicName = "BRITEVEX.Machines:LeftSidePanel";

        public event Action<LeftPanelType> ShowPanel = a => { };

        private readonly Dictionary<LeftPanelType, LeftPanelState> _panelsStates;
        private readonly LeftPanelSettings _panelSettings;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private IDisposable[] _eventBusSubscriptions;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LeftPanelPriorityOrganizer));

        public LeftPanelPriorityOrganizer(LeftPanelSettings panelSettings, IEventBusSubscriber eventBusSubscriber)
        {
            _panelSettings = panelSettings;
            _eventBusSubscriber = eventBusSubscriber;
            _panelsStates = new Dictionary<LeftPanelType, LeftPanelState>();

            // Seeds every enum value with Unknown, so the dictionary indexers below never throw
            // for a declared type.
            foreach (LeftPanelType type in Enum.GetValues(typeof(LeftPanelType)))
            {
                _panelsStates.Add(type, LeftPanelState.Unknown);
            }

            SubscribeOnEventBusEvents();
        }

        private void SubscribeOnEventBusEvents()
        {
            // Only the priority-raise event reruns the show check; resetting priorities does not.
            _eventBusSubscriptions = new IDisposable[]
            {
                _eventBusSubscriber.Subscribe<LeftPanelType>(TopicName,
                    "SetHighestPriorityForLeftSidePanel", SetHighestPriorityForPanel),
                _eventBusSubscriber.SubscribeSimple(TopicName,
                    "ResetLeftSidePanelsPriorities", _panelSettings.ResetCurrentPriorities), 
            };
        }

        /// <summary>
        /// Releases only the bus subscriptions; ShowPanel handlers are detached by their owners.
        /// </summary>
        public void Dispose()
        {
            _eventBusSubscriptions?.DisposeAll();
        }

        /// <summary>
        /// No show check here, since registering sets Registered, never Added, and so can only hold
        /// back a panel, never make one showable.
        /// </summary>
        public void PanelRegistered(LeftPanelType type)
        {
            Log.Info($"Left Panel {type} added to wait list");
            _panelsStates[type] = LeftPanelState.Registered;
        }

        /// <summary>
        /// Removing the top panel can unblock the next one, hence the show check.
        /// </summary>
        public void PanelRemoved(LeftPanelType type)
        {
            Log.Info($"Left Panel {type} removed from wait list");
            _panelsStates[type] = LeftPanelState.Unknown;

            CheckIfReadyToShow();
        }

        public void PanelAdded(LeftPanelType type)
        {
            Log.Info($"Left Panel {type} loaded");
            _panelsStates[type] = LeftPanelState.Added;

            CheckIfReadyToShow();
        }

        /// <summary>
        /// Waits for the top registered panel rather than the first one to load. Example: A
        /// outranks B and both are registered; if B is added first, A is still Registered, so
        /// nothing is shown, and when A is added, A is shown. A panel already marked
        /// ShowedWithHighestPriority is not raised again.
        /// </summary>
        private void CheckIfReadyToShow()
        {
            var topPriorityPanel = TopPriorityPanel;
            if (_panelsStates[topPriorityPanel] == LeftPanelState.Added)
            {
                Log.Info($"Left Panel ready to be shown, top priority {topPriorityPanel} feature added");
                _panelsStates[topPriorityPanel] = LeftPanelState.ShowedWithHighestPriority;
                ShowPanel.Invoke(topPriorityPanel);
            }
            else
            {
                Log.Info($"Left Panel waiting for top priority {topPriorityPanel} feature to be added");
            }
        }

        /// <summary>
        /// Registered, Added and already shown panels all count here, so a top panel that is still
        /// loading holds back lower ones.
        /// </summary>
        private bool IsPanelRegistered(LeftPanelType type)
        {
            return _panelsStates[type] != LeftPanelState.Unknown;
        }

        private bool IsPanelReady(LeftPanelType type)
        {
            return _panelsStates[type] == LeftPanelState.Added ||
                   _panelsStates[type] == LeftPanelState.ShowedWithHighestPriority;
        }

        private LeftPanelType TopPriorityPanel =>
            _panelSettings.GetTopPiorityPanelWithFilter(IsPanelRegistered);

        /// <summary>
        /// Used by the controller to pick a replacement panel; unlike TopPriorityPanel, it skips
        /// panels whose content has not arrived.
        /// </summary>
        public LeftPanelType TopPriorityReadyPanel =>
            _panelSettings.GetTopPiorityPanelWithFilter(IsPanelReady);

        /// <summary>
        /// The show check runs right after the priority change, so raising an already added panel
        /// shows it immediately.
        /// </summary>
        private void SetHighestPriorityForPanel(LeftPanelType panelType)
        {
            _panelSettings.SetHighestPriorityForPanel(panelType);
            CheckIfReadyToShow();
        }
    }
}
