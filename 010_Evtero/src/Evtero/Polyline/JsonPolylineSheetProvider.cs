/*
 * Builds a PolylineSheet from JSON text. Each element of the lines array becomes a PolylineData,
 * and each of its points becomes a PolylineDataItem, colored when a color object is present.
 * Invalid JSON or a missing lines array yields null.
 */
using System.IO;
using System.Linq;
using Evtero.Graphics;
using Newtonsoft.Json.Linq;

namespace Evtero.Polyline
{
    public class JsonPolylineSheetProvider : IResourceProvider
    {
        public PolylineSheet GetPolylineSheet(Stream stream)
        {
            JObject root;
            try
            {
                root = JObject.Parse(new StreamReader(stream).ReadToEnd());
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
            // The lines array may sit under a resource object or at the top level. A line without
            // points becomes an empty polyline.
            var lines = ((root["resource"] as JObject) ?? root)["lines"] as JArray;
            if (lines == null)
                return null;
            return new PolylineSheet(lines.Select(line => new PolylineData(
                ((line["points"] as JArray) ?? new JArray()).Select(ReadItem))));
        }

        private static PolylineDataItem ReadItem(JToken item)
        {
            var point = item["point"];
            var position = new Vector2D((float)point["x"], (float)point["y"]);
            var color = item["color"];
            if (color == null)
                return new PolylineDataItem(position);
            return new PolylineDataItem(position, new Color((byte)color["r"], (byte)color["g"], (byte)color["b"], (byte)color["a"]));
        }
    }
}
