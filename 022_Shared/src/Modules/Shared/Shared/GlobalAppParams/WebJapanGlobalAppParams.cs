/*
 * Fixed app-wide parameters for this build: main language "jp", game id 2, and constant production
 * config and dev stages list endpoints; nothing is injected or computed.
 */
namespace BRITEVEX.Shared.GlobalAppParams
{
    using BRITEVEX.Contracts.Settings;

    public class WebJapanGlobalAppParams : IGlobalAppParams
    {
        public string MainLanguage
        {
            get { return "jp"; }
        }

        public int GameId
        {
            get { return 2; }
        }

        public string ProdConfigUrl
        {
            get { return "https://static-cdn.example/vs_crossplatform/config/prod.json"; }
        }

        public string DevStagesListUrl
        {
            get { return "https://builds.example/stages.php"; }
        }
    }
}
