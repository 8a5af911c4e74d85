/*
 * Bridges event bus messages into the slot event dispatcher. Configuration data fills a map from
 * subscription keys to dispatch event ids. On initialization each entry becomes a bus subscription
 * whose handler dispatches a SimpleEventWithId carrying that id. The key's message type selects a
 * typed subscription for string, int, double or bool payloads, and any other type, including an
 * empty one, subscribes without a payload. The subscriptions are kept as disposables and disposed
 * together when the component is disposed.
 */
using System;
using BRITEVEX.Machines.SlotEngine;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotEventDispatcher
{
    public class EventBusDispatcherProxyComponent : SlotComponentBase
    {
        #region members

        private readonly IEventBusService _eventBus;

        /// <summary>
        /// Read only once, in OnInitialize, so entries must be in place before initialization;
        /// entries added afterwards are never subscribed.
        /// </summary>
        public Dictionary<SubscriptionKey, string> SubscribeMap = new Dictionary<SubscriptionKey, string>();

        private readonly List<IDisposable> _disposableCollection = new List<IDisposable>();

        #endregion members

        #region constructors

        public EventBusDispatcherProxyComponent(IEventBusService eventBus)
        {
            _eventBus = eventBus;
        }

        #endregion constructors

        #region methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _disposableCollection.AddRange(SubscribeMap.Select(Subscribe));
        }

        private IDisposable Subscribe(KeyValuePair<SubscriptionKey, string> item)
        {
            switch (item.Key.Type)
            {
                case "string":
                    return _eventBus.Subscribe<string>(item.Key.Topic, item.Key.EventName, value => GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(item.Value, value)));

                case "int":
                    return _eventBus.Subscribe<int>(item.Key.Topic, item.Key.EventName, value => GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(item.Value, value)));

                case "double":
                    return _eventBus.Subscribe<double>(item.Key.Topic, item.Key.EventName, value => GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(item.Value, value)));

                case "bool":
                    return _eventBus.Subscribe<bool>(item.Key.Topic, item.Key.EventName, value => GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(item.Value, value)));

                default:
                    // Reached for an empty, null or unrecognised type; the dispatched event then
                    // carries a null payload.
                    return _eventBus.SubscribeSimple(item.Key.Topic, item.Key.EventName, () => GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(item.Value, (IEventData)null)));
            }
        }

        protected override void OnDispose()
        {
            _disposableCollection.DisposeAll();

            base.OnDispose();
        }

        /// <summary>
        /// The builder's subscribeMap handler rebuilds SubscribeMap from the data and leaves it
        /// untouched when that key is absent.
        /// </summary>
        public override void InitData(Dictionary<string, object> data)
        {
            var configBuilder = new EventBusDispatcherProxyConfigBuilder();
            configBuilder.ApplyConfig(data, this);
        }

        #endregion methods
    }

    public class EventBusDispatcherProxyConfigBuilder :
                       BaseConfigBuilder<EventBusDispatcherProxyComponent>
    {
        #region constructors

        public EventBusDispatcherProxyConfigBuilder()
        {
            Builder["subscribeMap"] = SubscribeSimpleMap;
        }

        #endregion constructors

        #region methods

        private static void SubscribeSimpleMap(
            Dictionary<string, object> data,
            EventBusDispatcherProxyComponent component)
        {
            if (!data.ContainsKey("subscribeMap"))
            {
                return;
            }

            // Each array item supplies topic, event, an optional messageType (empty when missing)
            // and dispatchEventId. For example, an item with messageType int and dispatchEventId X
            // becomes an int subscription that dispatches X with the received number. ToDictionary
            // throws when two items share topic, event and type, because the struct key compares
            // by field values.
            component.SubscribeMap = data["subscribeMap"].ParseJArray().ToDictionary(
                item => new SubscriptionKey(
                    item["topic"].Str(),
                    item["event"].Str(),
                    item.ContainsKey("messageType") ? item["messageType"].Str() : string.Empty),
                item => item["dispatchEventId"].Str());
        }


        #endregion methods
    }

    /// <summary>
    /// Dictionary key for one subscription; as a struct without its own equality members, it
    /// compares by its three field values.
    /// </summary>
    public struct SubscriptionKey
    {
        #region members

        public readonly string Topic;
        public readonly string EventName;
        /// <summary>
        /// Could be: `string`, `int`, `double` and `bool`
        /// </summary>
        public readonly string Type;

        #endregion members

        #region constructors

        public SubscriptionKey(string topic, string eventName, string type = null)
        {
            Topic = topic;
            EventName = eventName;
            Type = type;
        }

        #endregion constructors
    }
}
