/*
 * A sprite scene object built around a plain Sprite: its constructors hand a new Sprite to the
 * base, and its property map adds the sprite's dimension settings to the base class's properties.
 * The map is created once per type and returned to every instance by GetPropertyMap.
 */
using System;
using Evtero.Graphics;
namespace Evtero.Scene
{
    using Sprite = Evtero.Graphics.Sprite;
    public class SpriteSceneObject : BaseSpriteSceneObject
    {
        static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<SpriteSceneObject>();

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            // Both entries forward to NormalSprite, with defaults Frame and Both; the base class
            // registers its own entries after these.
            map.Register<SpriteSceneObject, DimensionSource>("DimensionSource",
                (o, v) => o.NormalSprite.DimensionSource = v,
                o => o.NormalSprite.DimensionSource,
                DimensionSource.Frame);
            map.Register<SpriteSceneObject, DimensionSourceScale>("DimensionSourceScale",
                (o, v) => o.NormalSprite.DimensionSourceScale = v,
                o => o.NormalSprite.DimensionSourceScale,
                DimensionSourceScale.Both);
            
            base.RegisterProperties(map);
        }

        public SpriteSceneObject()
        {
        }

        /// <summary>
        /// The shorter constructors chain down, passing null for the manager and/or the sprite
        /// name.
        /// </summary>
        public SpriteSceneObject(Game game)
            : this(game, null, null)
        {
        }

        public SpriteSceneObject(Game game, Content.IContentManager manager)
            : this(game, manager, null)
        {
        }

        public SpriteSceneObject(Game game, Content.IContentManager manager, String spriteName)
            :base(game, manager, new Sprite(), spriteName)
        {
        }

        public Sprite NormalSprite
        {
            // Casts the base Sprite; null if it is not an Evtero.Graphics.Sprite.
            get { return Sprite as Sprite; }
        }
    }
}
