using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evtero;
using Evtero.Graphics;
using Evtero.JSON;

namespace BRITEVEX.Machines.Resources
{
    // Reads a polyline sheet file ({"header":{"type":"PolylineSheet"},"resource":{"lines":[{"points":[{"point":{"x","y"},"color":{"r","g","b","a"}}]}]}})
    // the way the engine's PolylineSheet content provider describes it; missing colors are white.
    public static class PolylineSheetReader
    {
        public static PolylineSheet Read(Stream stream)
        {
            var root = (Dictionary<string, object>)new JSONReader().Read(stream);
            var resource = root.TryGetValue("resource", out var res) ? (Dictionary<string, object>)res : root;
            var lines = (List<object>)resource["lines"];
            return new PolylineSheet(lines.Cast<Dictionary<string, object>>().Select(line =>
                new PolylineData(((List<object>)line["points"]).Cast<Dictionary<string, object>>().Select(ReadItem).ToList())));
        }

        private static PolylineDataItem ReadItem(Dictionary<string, object> item)
        {
            var point = (Dictionary<string, object>)item["point"];
            var position = new Vector2D(Convert.ToSingle(point["x"]), Convert.ToSingle(point["y"]));
            if (!item.TryGetValue("color", out var value))
                return new PolylineDataItem(position);

            var color = (Dictionary<string, object>)value;
            return new PolylineDataItem(position, new Color(Channel(color, "r"), Channel(color, "g"), Channel(color, "b"), Channel(color, "a")));
        }

        private static byte Channel(Dictionary<string, object> color, string name)
        {
            return color.TryGetValue(name, out var value) ? Convert.ToByte(value) : (byte)255;
        }
    }
}
