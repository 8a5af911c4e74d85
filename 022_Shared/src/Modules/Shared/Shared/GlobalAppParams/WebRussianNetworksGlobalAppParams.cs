/*
 * Constant app-wide parameters: main language "ru", game id 15, and fixed production config and
 * dev stages list endpoints.
 */
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Shared.GlobalAppParams
{
    public class WebRussianNetworksGlobalAppParams : IGlobalAppParams
    {
        public string MainLanguage => "ru";

        public int GameId => 15;

        public string ProdConfigUrl => "https://static-cdn.example/vs_crossplatform/config/prod.json";

        public string DevStagesListUrl => "https://builds.example/stages.php";
    }
}
