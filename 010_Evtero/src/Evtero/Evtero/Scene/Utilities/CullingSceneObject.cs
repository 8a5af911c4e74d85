/*
 * Draws only those children whose transformed bounding rectangles intersect WorldCullRect. Draw
 * applies the effect parameters and pushes this object's render states when any are set.
 * DrawInOrder then draws children with a negative DrawOrder first, then this object itself, then
 * the remaining children. Culling applies only to the children, never to this object.
 */
using OpenTK;
using OpenTK.Graphics;
using Evtero.Graphics;

using Evtero.Content;


namespace Evtero.Scene
{
	public class CullingSceneObject : SceneObject
	{
		private static readonly PropertyMap propertyMap = 
			ReflectComponent.CreatePropertyMap<CullingSceneObject>();


		protected override PropertyMap GetPropertyMap()
		{
			return propertyMap;
		}


		protected override void RegisterProperties(PropertyMap map)
		{
			map.Register<CullingSceneObject, Rectangle>("WorldCullRect", 
				(o, r) => { o.WorldCullRect = r; }, o => o.WorldCullRect);

			base.RegisterProperties(map);
		}



		public CullingSceneObject()
		{
		}


		public CullingSceneObject(Game game, IContentManager manager)
			: base(game, manager)
		{
		}



		/// <summary>
		/// Compared in world coordinates with each child's world bounding rectangle. The
		/// constructors do not set it.
		/// </summary>
		public Rectangle WorldCullRect {get; set;}



		public override void Draw(GameTime time, SpriteBatchManager manager)
		{
			// Nonzero flags mean at least one render state is set, so only then are states pushed
			// and effect parameters applied.
			if (statesFlags != 0)
			{
				if (Effect != null)
				{
					ImageModel.ApplyParams(Effect);
					
					if (processedCustomModels != null)
						processedCustomModels.ApplyEffectParams(Effect);
				}

				manager.PushStates(Effect, BlendState, SamplerState, 
					RasterizeState, StencilState);
				DrawInOrder(time, manager);
				manager.PopStates();
			}
			else
			{
				DrawInOrder(time, manager);
			}
		}



		protected void DrawInOrder(GameTime time, SpriteBatchManager manager)
		{
			interruptBatch = false;
			// The break below splits children by DrawOrder, so entries are expected to be sorted
			// by it. Each entry is cast to SceneObject.
			var components = this.components.Drawable;
			int count = components.Length;

			if (count > 0)
			{
				var cullRect = new RectangleF(WorldCullRect.X, 
					WorldCullRect.Y, WorldCullRect.Width, WorldCullRect.Height);
				int i = 0;

				for (; i < count; ++i)
				{
					var drawable = components[i] as SceneObject;

					// The first non-negative DrawOrder ends this pass, and i keeps that index so
					// the second loop resumes there.
					if (drawable.DrawOrder >= 0)
						break;


					RectangleF rect;
					RectangleF.BoundingRectangle(drawable.Model.worldPosition, 
						drawable.Model.origin, drawable.Model.boundingRect, 
						drawable.Model.worldTransform, out rect);

					if (RectangleF.Intersecting(ref cullRect, ref rect))
						drawable.Draw(time, manager);
				}

				// This object is drawn between the two groups, and its result is stored in
				// interruptBatch.
				interruptBatch = DrawSelf(time, manager);

				for (; i < count; ++i)
				{
					var drawable = components[i] as SceneObject;

					RectangleF rect;
					RectangleF.BoundingRectangle(drawable.Model.worldPosition, 
						drawable.Model.origin, drawable.Model.boundingRect, 
						drawable.Model.worldTransform, out rect);

					if (RectangleF.Intersecting(ref cullRect, ref rect))
						components[i].Draw(time, manager);
				}
			}
			else
			{
				interruptBatch = DrawSelf(time, manager);
			}
		}
	}
}
