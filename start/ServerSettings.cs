/*
 * Points the app at a given server by writing the config URL (BaseUrl plus config/prod.json) and
 * the proxy URL. Each is written as a JSON string into a file named after its key, under
 * filesFolder's Settings folder.
 */
using System.IO;
using Newtonsoft.Json;
using Renvatra.Stubs.Server;

namespace Renvatra.Start
{
    public static class ServerSettings
    {
        public static void PointAt(GameServer server, string filesFolder)
        {
            var settings = Path.Combine(filesFolder, "Settings");
            Directory.CreateDirectory(settings);
            Put(settings, "CurrentServerUrl", server.BaseUrl + "config/prod.json");
            Put(settings, "CurrentProxyUrl", server.ProxyUrl);
        }

        private static void Put(string folder, string key, string value)
        {
            File.WriteAllText(Path.Combine(folder, key), JsonConvert.SerializeObject(value));
        }
    }
}
