/*
 * Posts batches of events to one URL. The Data of each event is collected into a list, serialized
 * to compact JSON, and sent as a single "records" body parameter with a 10-second client timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Http;
using EventStreaming;
using Newtonsoft.Json;

namespace BRITEVEX.Shared.Analytics.EventStreaming
{
    public class EventSender : IEventSender
    {
        private const int HttpTimeout = 10; // sec
        
        private readonly string _url;
        private readonly HttpService _httpService;

        public EventSender(string url, HttpService httpService)
        {
            _url = url;
            _httpService = httpService;
        }

        public async Task SendEvents(IEnumerable<EventModel> events)
        {
            // Materialized once so the source is enumerated only a single time; an empty batch
            // returns before any request is made.
            var eventsList = events.ToList();
            if (!eventsList.Any())
                return;

            var parameters = new Dictionary<string, string>
            {
                {
                    "records", GetRecords(eventsList)
                }
            };

            var response = await _httpService.GetStringResponse(HttpMethod.Post, _url, parameters, RequestPlacement.Body, default(CancellationToken), client => client.Timeout = TimeSpan.FromSeconds(HttpTimeout));
            // The response is checked only through EnsureSuccess; nothing else here inspects it.
            response.EnsureSuccess();
        }

        private string GetRecords(IEnumerable<EventModel> events)
        {
            var recordsList = events.Select(@event => @event.Data).ToList();
            return JsonConvert.SerializeObject(recordsList, Formatting.None);
        }
    }
}
