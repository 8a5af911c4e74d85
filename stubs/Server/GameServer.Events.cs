// The game server's event streaming route (the stage's event_streaming:service_url): the client posts its events in
// batches as "records", a JSON array of the events' fields; the server keeps each record, in the order they came.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        private readonly List<Dictionary<string, string>> _eventRecords = new List<Dictionary<string, string>>();

        /// <summary>The event records received so far (each event's fields).</summary>
        public IReadOnlyList<Dictionary<string, string>> EventRecords
        {
            get
            {
                lock (_lock)
                {
                    return _eventRecords.ToList();
                }
            }
        }

        private string KeepEvents(Dictionary<string, string> request)
        {
            var records = Get(request, "records");
            if (records == null)
            {
                return Json(new { error = "no records" });
            }
            var batch = JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(records)
                .Select(record => record.ToDictionary(field => field.Key, field => field.Value.ValueKind == JsonValueKind.String ? field.Value.GetString() : field.Value.GetRawText()))
                .ToList();
            _eventRecords.AddRange(batch);
            return Json(new { received = batch.Count, total = _eventRecords.Count });
        }
    }
}
