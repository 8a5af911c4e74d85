/*
 * Keeps a registry of extra personal jackpot panel values, grouped by the id of the event that
 * will later remove them, and forwards add and remove requests to the personal jackpots topic.
 * OnInitialize subscribes AddJackpotPanels and RemovePanels on every topic in HandleTopics, and
 * OnDispose disposes those subscriptions. An add goes through only when none of its values is
 * already held under any id. A remove empties the lists for the given ids and republishes only the
 * ids that actually held values, so the dictionary is the single state both handlers share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using Evtero.Ext;
using BRITEVEX.Contracts.Slots;
using BRITEVEX.Contracts.Slots.Features.PersonalJackpots;
using SM.MBus.Injection;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;

namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots
{
    /// <summary>
    /// Immutable set of four strings fixed at construction; nothing in this file reads it.
    /// </summary>
    public class PersonalJackpotKeysDto
    {
        public readonly string Key;

        public readonly string GroupKey;

        public readonly string JackpotIdPrefix;

        public readonly string ResourcePrefix;

        public PersonalJackpotKeysDto(string key, string groupKey, string jackpotIdPrefix, string resourcePrefix)
        {
            Key = key;
            GroupKey = groupKey;
            JackpotIdPrefix = jackpotIdPrefix;
            ResourcePrefix = resourcePrefix;
        }
    }

    public class PersonalJackpotPanelManagerComponent : SlotComponentBase
    {
        /// <summary>
        /// Read only inside OnInitialize, so changing it after initialization subscribes nothing
        /// new; a topic listed twice would subscribe both handlers twice.
        /// </summary>
        public string[] HandleTopics = new[] { "SM.BonusGame" };

        private readonly IEventBusService _eventBusService;

        //DisposeEventId, DisposePanelIds
        private readonly Dictionary<string, List<string>> _addedPanelKeys;

        private readonly List<IDisposable> _subscriptions;

        public PersonalJackpotPanelManagerComponent(
            IEventBusService eventBusService)
        {
            _eventBusService = eventBusService;
            _addedPanelKeys = new Dictionary<string, List<string>>();
            _subscriptions = new List<IDisposable>();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            foreach (var topic in HandleTopics)
            {
                // Both events are subscribed per topic with an object payload; the handlers cast
                // it themselves.
                _subscriptions.Add(_eventBusService.Subscribe<object>(topic, "PersonalJackpots.AddAdditionalPanelInfo", AddJackpotPanels));
                _subscriptions.Add(_eventBusService.Subscribe<object>(topic, "PersonalJackpots.RemoveAdditionalPanelInfo", RemovePanels));
            }
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            // Clearing after disposal keeps a second OnDispose from disposing the same
            // subscriptions again.
            _subscriptions.Clear();
            base.OnDispose();
        }

        private void AddJackpotPanels(object data)
        {
            // A payload that does not implement the panel info interface throws
            // InvalidCastException here.
            var panelInfo = (IAdditionalPersonalJackpotPanelInfo)data;
            // Flattens every value stored under every id and intersects it with the incoming
            // values. With {"e1": ["a","b"]} stored and incoming values "b" and "c", "b" overlaps,
            // so the whole batch is dropped and nothing is published. Lists emptied by
            // RemovePanels contribute nothing, so their values can be added again.
            if (_addedPanelKeys.Select(x => x.Value).SelectMany(x => x).Intersect(panelInfo.PanelInfo.Select(d => d.Value)).Any())
            {
                return;
            }

            // Several adds can share one dispose id; later values are appended to the existing
            // list instead of replacing it.
            if (_addedPanelKeys.ContainsKey(panelInfo.DisposeEventId))
            {
                _addedPanelKeys[panelInfo.DisposeEventId].AddRange(panelInfo.PanelInfo.Values.ToList());
            }
            else
            {
                _addedPanelKeys[panelInfo.DisposeEventId] = panelInfo.PanelInfo.Values.ToList();
            }
            // The original payload is forwarded unchanged once its values are recorded.
            _eventBusService.Publish("SM.PersonalJackpots", "PersonalJackpots.AddAdditionalPanel", panelInfo);
        }

        private void RemovePanels(object data)
        {
            // The payload must be a string array of dispose ids, otherwise the cast throws.
            var panelDisposeEventIds = (string[])data;
            var removedDisposeEventIds = new List<string>();
            foreach (var panelDisposeEventId in panelDisposeEventIds)
            {
                // Unknown ids and ids whose list is already empty are skipped, so removing the
                // same id twice publishes it only once.
                if (!_addedPanelKeys.ContainsKey(panelDisposeEventId) || _addedPanelKeys[panelDisposeEventId].Count == 0)
                {
                    continue;
                }

                // The key is kept with an empty list, so a later add under the same id takes the
                // AddRange branch.
                _addedPanelKeys[panelDisposeEventId].Clear();
                removedDisposeEventIds.Add(panelDisposeEventId);
            }
            // No event goes out when none of the requested ids had panels.
            if (removedDisposeEventIds.Count == 0)
            {
                return;
            }
            _eventBusService.Publish("SM.PersonalJackpots", "PersonalJackpots.RemoveAdditionalPanel", removedDisposeEventIds.ToArray());
        }
    }
}
