// Points the app's own settings at the local game server (stubs/Server), as a tester points a device at a stage:
// the app's settings are files under its files folder (ApplicationSettingsProvider over FilePerKeyValueStorage:
// one JSON file per key in "Settings"). CurrentServerUrl is the stage's config; CurrentProxyUrl the web proxy (the server's own, GameServer.ProxyUrl) that
// every request of the app goes through (StageConfigurationController.SetProxy), so no fixed address of the code
// is reached: the stage the code names (StageConfigurationController.SetStage) is asked of the local server.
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
