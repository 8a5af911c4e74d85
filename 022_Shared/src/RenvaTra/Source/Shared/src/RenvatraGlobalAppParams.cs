using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Shared
{
    /// <summary>
    /// Contains list of global params for Renvatra App.
    /// </summary>
    internal class RenvatraGlobalAppParams : IGlobalAppParams
    {
        public string MainLanguage => "en";
        public int GameId => 2;
        public string ProdConfigUrl => "https://cdn.example/game/crossplatform/config/prod.json";
        public string DevStagesListUrl => "https://builds.example/stages.php";
    }
}
