/*
 * A sprite scene object whose sprite is a NinePatchSprite, with that sprite's horizontal and
 * vertical alignment exposed through the property map. All other behaviour comes from
 * BaseSpriteSceneObject.
 */
using Evtero;
using Evtero.Content;
using Evtero.Core;
using Evtero.Graphics;
using Evtero.Flash.Core;
using Evtero.Scene;
using Evtero.Serialization;

namespace Evtero.Scene
{
	public class NinePatchSceneObject : BaseSpriteSceneObject
	{
		/// <summary>
		/// Shared by all instances and built once in the static constructor.
		/// </summary>
		private static PropertyMap propertyMap;

		/// <summary>
		/// Null when Sprite holds some other type or nothing at all.
		/// </summary>
		public NinePatchSprite NinePatchSprite
		{
			get
			{
				return Sprite as NinePatchSprite;
			}
		}

		protected override PropertyMap GetPropertyMap()
		{
			return propertyMap;
		}

		protected override void RegisterProperties(PropertyMap map)
		{
			// The alignment keys read and write through NinePatchSprite, and both default to None.
			map.Register<NinePatchSceneObject, HAlignment>(
                "HAlignment",
                (NinePatchSceneObject o, HAlignment v) => {
                    o.NinePatchSprite.HorizontalAlignment = v;
                },
                (NinePatchSceneObject o) => {
                    return o.NinePatchSprite.HorizontalAlignment;
                },
                HAlignment.None);
			map.Register<NinePatchSceneObject, VAlignment>(
                "VAlignment",
                (NinePatchSceneObject o, VAlignment v) => {
                    o.NinePatchSprite.VerticalAlignment = v;
                },
                (NinePatchSceneObject o) => {
                    return o.NinePatchSprite.VerticalAlignment;
                },
                VAlignment.None);
			base.RegisterProperties(map);
		}

		static NinePatchSceneObject()
		{
			propertyMap = ReflectComponent.CreatePropertyMap<NinePatchSceneObject>();
		}

		public NinePatchSceneObject()
		{
		}
		public NinePatchSceneObject(Game game, IContentManager manager)
			: this(game, manager, null)
		{
		}
		/// <summary>
		/// Always gives the base a new NinePatchSprite. spriteName is null when called through the
		/// two-argument constructor.
		/// </summary>
		public NinePatchSceneObject(Game game, IContentManager manager, string spriteName)
			: base(game, manager, new NinePatchSprite(), spriteName)
		{

		}
	}
}
