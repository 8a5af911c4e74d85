/*
 * Default node factory for layout items: each item gets a container node. Only items with opacity
 * above 0.02 get a sprite node inside it, loaded through the asset provider by asset name. The
 * caller then sets the container's Id, bounds and position.
 */
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.View.ParallaxLayout.Data;
using SYDENOR.Common.View.Sprite;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public class ParallaxLayoutNodeDefaultFactory : IParallaxLayoutNodeFactory
    {
        private readonly Game _game;
        private readonly IParallaxAssetProvider _assetProvider;

        public ParallaxLayoutNodeDefaultFactory(Game game, IParallaxAssetProvider assetProvider)
        {
            _game = game;
            _assetProvider = assetProvider;
        }

        public AbstractNode CreateNode(ParallaxLayoutLayerItem layerItemConfig)
        {
            var itemContainer = new ContainerNode(_game);
            // Items at 0.02 opacity or below stay as empty containers but still take part in
            // layout and visibility checks.
            if (layerItemConfig.Opacity > 0.02f)
            {
                var spriteNode = new SpriteFrameSheetReferenceNode(_game);
                var sprite = _assetProvider.GetSprite(layerItemConfig.AssetName);
                spriteNode.SetSpriteFrameSheet(sprite);
                itemContainer.AddChild(spriteNode);
            }
            return itemContainer;
        }
    }
}
