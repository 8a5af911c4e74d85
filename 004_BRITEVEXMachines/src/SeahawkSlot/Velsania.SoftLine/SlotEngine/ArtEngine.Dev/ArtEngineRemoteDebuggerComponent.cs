/*
 * Bridges an event-bus request to an HTTP POST on a fixed local endpoint and keeps the event-bus
 * reply pending until that POST ends. OnInitialize subscribes DebuggerRequestHandler to
 * "ConfigEvents"/"RemoteDebugger" and also hooks the automation API's Call event. Each incoming
 * request's data is posted as form fields, and its CancellationTokenSource is kept in a shared
 * list while the POST is awaited. An automation call on "/remotedebugger" cancels every pending
 * POST when its JSON sets cancel to true or cannot be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using EventBus.Request;
using EventBus.Request.Subscribe;
using Newtonsoft.Json;
using BRITEVEX.Contracts.Common;
using BRITEVEX.Machines.Slots.Components;
using Core.Http;
using Evtero.Ext;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Dev
{

    public class ArtEngineRemoteDebuggerComponent : SlotComponentBase
    {
        /// <summary>
        /// The same path value is skipped by AutomationApi's switch, so only this component acts on
        /// it.
        /// </summary>
        private const string RequestDebuggerPath = "/remotedebugger";
        private const string PhoneRequestUrl = "http://localhost:8225";

        private readonly IEventBusService _eventBusService;
        private readonly IHttpService _httpService;
        private readonly IAutomationAPI _automationApi;
        private IDisposable _debuggerSubscription;

        /// <summary>
        /// Holds the sources of POSTs still in flight; each is added before its POST and removed in
        /// a finally block, so StopDebugging only reaches requests that are still waiting.
        /// </summary>
        private readonly List<CancellationTokenSource> _requestTokenCollection;

        public ArtEngineRemoteDebuggerComponent(IEventBusService eventBusService,
            IHttpService httpService,
            IAutomationAPI automationApi
            )
        {
            _eventBusService = eventBusService;
            _httpService = httpService;
            _automationApi = automationApi;
            _requestTokenCollection = new List<CancellationTokenSource>();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _debuggerSubscription = this._eventBusService.SubscribeRequest<DebuggerEventBusResponse, DebuggerEventBusRequest>("ConfigEvents",
                "RemoteDebugger", DebuggerRequestHandler);

            // Every automation call reaches HandleDebuggerRequest, which returns at once for any
            // path other than RequestDebuggerPath.
            _automationApi.Call += HandleDebuggerRequest;
        }

        private void StopDebugging()
        {
            // Cancelling makes each awaited POST end inside SendBreakpointRequest's catch and
            // finally; the later Remove finds nothing, because Clear has already emptied the list.
            _requestTokenCollection.ForEach(t => {t.Cancel();});
            _requestTokenCollection.Clear();
        }

        /// <summary>
        /// Always returns an empty string, so this handler adds nothing to the reply text.
        /// </summary>
        private string HandleDebuggerRequest(string path, string data)
        {
            if(path != RequestDebuggerPath)
                return string.Empty;
            
            if (!string.IsNullOrWhiteSpace(data))
            {
                try
                {
                    var requestData = JsonConvert.DeserializeObject<RemoteDebuggerRequestData>(data);
                    HandleDebuggerRequestData(requestData);
                }
                catch (Exception)
                {
                    // Unreadable JSON is treated like a cancel; so is the text "null", which
                    // deserializes to null and throws when cancel is read.
                    StopDebugging();
                }
            }

            return string.Empty;
        }

        private void HandleDebuggerRequestData(RemoteDebuggerRequestData requestData)
        {
            // For example, {"cancel":true} stops every pending POST, while {} leaves cancel false
            // and does nothing.
            if (requestData.cancel)
            {
                StopDebugging();
            }
        }

        private async Task<DebuggerEventBusRequest> DebuggerRequestHandler(DebuggerEventBusResponse response,
            CancellationTokenSource cancellationTokenSource)
        {
            // Awaiting the POST is what keeps the event-bus reply pending; the empty reply is sent
            // only after the endpoint answers, fails or is cancelled.
            await SendBreakpointRequest(response.ResponseData, cancellationTokenSource);
            return new DebuggerEventBusRequest();
        }

        private async Task SendBreakpointRequest(IDictionary<string, string> data, CancellationTokenSource cancellationTokenSource)
        {
            try
            {
                _requestTokenCollection.Add(cancellationTokenSource);
                // Posts the data as form-encoded fields with a five-minute client timeout, passing
                // the caller's token so StopDebugging can end the wait early.
                await _httpService.GetStringResponse(new HttpRequest(HttpMethod.Post, PhoneRequestUrl, data, contentType: "application/x-www-form-urlencoded"),
                    cancellationTokenSource.Token, client => client.Timeout = TimeSpan.FromMinutes(5));
            }
            catch (Exception)
            {
                // Any failure, including a timeout or a cancel from StopDebugging, is swallowed
                // here, so the handler still returns its reply.
                cancellationTokenSource.Cancel();
            }
            finally
            {
                _requestTokenCollection.Remove(cancellationTokenSource);
            }
        }

        protected override void OnDispose()
        {
            _debuggerSubscription.DisposeIfNotNull();
            base.OnDispose();
        }

        private sealed class DebuggerEventBusResponse : IFastDeserializable
        {
            public IDictionary<string,string> ResponseData;

            public void Deserialize(IDictionary<string, object> data)
            {
                // Values are turned into strings so the dictionary can be sent as form fields; a
                // value that is null would throw here.
                ResponseData = data.ToDictionary(pair => pair.Key, pair => pair.Value.ToString());
            }
        }

        private sealed class DebuggerEventBusRequest : IFastSerializable
        {
            public IDictionary<string, object> Serialize()
            {
                // The reply carries no data and only signals that the POST has ended.
                return new Dictionary<string, object>();
            }
        }

        private sealed class RemoteDebuggerRequestData
        {
            /// <summary>
            /// Bound from the JSON "cancel" property; when the property is absent it stays false.
            /// </summary>
            public bool cancel;
        }
    }
}
