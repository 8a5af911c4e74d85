/*
 * Gets the sprite for an info page by filling the configured page asset name format with the page
 * number and looking the name up through GetIcon. The page keys loaded by MachineLoadingInteractor
 * use the same format with numbers from 0, so page numbers here count from 0.
 */
using Evtero;
using Evtero.Sprite;
using BRITEVEX.FeatureMachineCommon.Common.Interactor;
using BRITEVEX.FeatureMachineCommon.Common.Storage;

namespace BRITEVEX.FeatureMachineCommon.InfoScreen.Interactor
{
    public class InfoScreenInteractor : IInfoScreenInteractor
    {
        private readonly IDynamicAssetsStorage _assetsStorage;
        private readonly IMachineConfig _config;

        public InfoScreenInteractor(IDynamicAssetsStorage assetsStorage, IMachineConfig config)
        {
            _assetsStorage = assetsStorage;
            _config = config;
        }

        public SpriteFrameSheet GetInfoPageSprite(int pageNumber)
        {
            string assetName = string.Format(_config.InfoPageAssetNameFormat, pageNumber);
            return _assetsStorage.GetIcon(assetName);
        }
    }
}
