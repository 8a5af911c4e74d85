/*
 * Supplies the app-wide parameters for this build: the main language is read from the assets
 * locale reader each time it is asked for, while the game id and both configuration endpoints are
 * fixed.
 */
using BRITEVEX.Contracts.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;

namespace BRITEVEX.Shared.GlobalAppParams
{
    public class RenvatraGlobalAppParams : IGlobalAppParams
    {
        readonly IAssetsLocaleReader _asetsLocaleReader;

        public RenvatraGlobalAppParams(IAssetsLocaleReader assetsLocaleReader)
        {
            _asetsLocaleReader = assetsLocaleReader;
        }

        public string MainLanguage => _asetsLocaleReader.AssetsLocale;

        public int GameId => 2;

        public string ProdConfigUrl => "https://mobile-cdn.example/vs_crossplatform/config/prod.json";

        public string DevStagesListUrl => "https://builds.example/stages.php";
    }
}
