/*
 * A sprite scene object built around a TileSprite: its constructors hand a new TileSprite to the
 * base, and its property map exposes the tile's horizontal alignment, vertical alignment and
 * offset. The map is created once per type and returned to every instance by GetPropertyMap.
 */
using Evtero.Graphics;
namespace Evtero.Scene
{
    public class TileSceneObject : BaseSpriteSceneObject
    {
        static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<TileSceneObject>();

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            // Each entry forwards to TileSprite, with defaults None, None and a default Vector2D;
            // the base class registers its own entries after these.
            map.Register<TileSceneObject, HAlignment>("HAlignment",
                (o, v) => o.TileSprite.HorizontalAlignment = v,
                o => o.TileSprite.HorizontalAlignment,
                HAlignment.None);

            map.Register<TileSceneObject, VAlignment>("VAlignment",
                (o, v) => o.TileSprite.VerticalAlignment = v,
                o => o.TileSprite.VerticalAlignment,
                VAlignment.None);

            map.Register<TileSceneObject, Vector2D>("Offset",
                (o, v) => o.TileSprite.Offset = v,
                o => o.TileSprite.Offset,
                default(Vector2D));
            base.RegisterProperties(map);
        }

        public TileSceneObject()
        {
        }

        /// <summary>
        /// Chains down with a null sprite name.
        /// </summary>
        public TileSceneObject(Game game, Content.IContentManager manager)
            : this(game, manager, null)
        {
        }

        public TileSceneObject(Game game, Content.IContentManager manager, string spriteName)
            :base(game, manager, new TileSprite(), spriteName)
        {
        }

        public TileSprite TileSprite
        {
            // Casts the base Sprite; null if it is not a TileSprite.
            get { return Sprite as TileSprite; }
        }
    }
}
