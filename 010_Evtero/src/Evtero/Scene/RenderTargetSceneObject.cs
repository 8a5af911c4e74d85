/*
 * Renders this object's children into an offscreen texture instead of the main frame. The texture
 * is created on the graphics context when content loads, and subscribers are handed it through
 * ContentReady. Every update re-adds the object to the game's render-target pass, and that pass
 * calls Render. Render points the device at the texture, draws the children through the base Draw,
 * and then restores the device's previous viewport and coordinate system. Children are updated
 * against identity models, so their placement is relative to the texture rather than to this
 * object's world transform.
 */
using System;
using Evtero.Graphics;
using Evtero.Content;

namespace Evtero.Scene
{
	public class RenderTargetSceneObject : SceneObject, IContentProducer<Texture2D>, IRenderable
	{
		public event Action<Texture2D> ContentReady;
		
		Rectangle _oldViewPort;
		Rectangle _oldCoordinateSystem;
		RenderTarget2D _renderTarget;
		
		readonly SceneObjectModel _identity;
		readonly ImageAdjustModel _imageIdentity;
		
		protected readonly SpriteBatchManager Manager;
		
		/// <summary>
		/// Stored vertically flipped. Setting (0,0,100,50) stores (0,50,100,-50), and the getter
		/// flips it back to (0,0,100,50). Render uses the stored, flipped form.
		/// </summary>
		Rectangle _contentCoordinateSystem;
		public Rectangle CoordinateSystem
		{
			get{ return new Rectangle(_contentCoordinateSystem.X, _contentCoordinateSystem.Y + _contentCoordinateSystem.Height, _contentCoordinateSystem.Width, -_contentCoordinateSystem.Height);}
			set{ _contentCoordinateSystem = new Rectangle(value.X, value.Y + value.Height, value.Width, -value.Height);}
		}
		
		Rectangle _viewPort;
		public bool Premultiplied{get; set;}
		public int Width{get{return _viewPort.Width;}set{_viewPort.Width = value;}}
		public int Height{get{return _viewPort.Height;}set{_viewPort.Height = value;}}
		
		public RenderTarget2D RenderTarget{get{return _renderTarget;}}
		
		public Texture2D Content => _renderTarget;

		#region Serialization
		static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<RenderTargetSceneObject>();
		
		protected override PropertyMap GetPropertyMap()
		{
			return propertyMap;
		}
		
		protected override void RegisterProperties(PropertyMap map)
		{
			map.Register<RenderTargetSceneObject, Rectangle>("CoordinateSystem", (o, v) => o.CoordinateSystem = v, o => o.CoordinateSystem, new Rectangle());
			map.Register<RenderTargetSceneObject, int>("Width", (o, v) => o.Width = v, o => o.Width, 0);
			map.Register<RenderTargetSceneObject, int>("Height", (o, v) => o.Height = v, o => o.Height, 0);
			map.Register<RenderTargetSceneObject, bool>("Premultiplied", (o, v) => o.Premultiplied = v, o => o.Premultiplied, true);
			
			base.RegisterProperties(map);
		}
		#endregion
		
		public RenderTargetSceneObject()
		{}
		
		public RenderTargetSceneObject(Game game, IContentManager manager) : base(game, manager)
		{
			Premultiplied = true;
			
			Manager = new SpriteBatchManager(game.RenderSupport);
			
			_viewPort = new Rectangle();
			_identity = new SceneObjectModel();
			// Computed with no parent, so these identity models act as the root transform and
			// image settings for children drawn into the texture.
			_identity.CalculateWorldParams(null);
			
			_imageIdentity = new ImageAdjustModel();
			_imageIdentity.CalculateWorldParams(null);
		}
		
		protected override void LoadComponentGfxContent()
		{
			ContextMarshaller.Marshal(this.Game, delegate
			{
				// The target uses whatever Width and Height hold at load time. Changing them
				// afterwards does not resize the texture.
				_renderTarget = GraphicsDevice.CreateRenderTarget<RenderTarget2D>(Width, Height, Premultiplied);
				// Balanced by the Release in UnloadComponentGfxContent.
				_renderTarget.AddReference(); // DEV NOTE: The first reference must be added in GFX loading of this target!
				// Raised inside the marshalled delegate, so handlers receive a target that already
				// exists and already holds its reference.
				if(ContentReady != null)
				{
					ContentReady(_renderTarget);
				}
			});
			
			base.LoadComponentGfxContent();
		}
		
		protected override void UnloadComponentGfxContent()
		{
			_renderTarget.Release();
			
			base.UnloadComponentGfxContent();
		}
		
		public override void Deinitialize()
		{
			// Without this removal, the pass would keep rendering a deinitialized object.
			Game.RenderTargetPass.Remove(this);
			
			base.Deinitialize();
		}
		
		protected override void UpdateSelf(GameTime time)
		{
			base.UpdateSelf(time);
			// The object is re-added on every update, so it only stays in the pass while it keeps
			// being updated.
			Game.RenderTargetPass.Add(this);
		}
		
		public override void Update(GameTime time, SceneObjectModel pSceneModel, ImageAdjustModel pImageModel, ModelCollection pCustomModels)
		{
			if((pSceneModel.Dirty | Model.Dirty) != SceneObjectModel.DirtyFlags.None)
				Model.CalculateWorldParams(pSceneModel);
			
			if(pImageModel.Dirty | ImageModel.Dirty)
				ImageModel.CalculateWorldParams(pImageModel);
			
			processedCustomModels = pCustomModels;
			
			var updateables = components.Updateable;
			int count = updateables.Length;
			
			if(count > 0)
			{
				int i;
				for(i = 0 ; i < count; ++i)
				{
					// Children with a negative UpdateOrder run before UpdateSelf. The first child
					// with an order of 0 or more ends this loop, and that child and every later
					// one run afterwards.
					var comp = updateables[i] as SceneObject;
					if(comp.UpdateOrder >= 0)
						break;
					
					comp.Update(time, _identity, _imageIdentity, null);
				}
				
				UpdateSelf(time);
				
				for(; i < count; ++i)
					((SceneObject)updateables[i]).Update(time, _identity, _imageIdentity, null);
				
			}else
				UpdateSelf(time);
			
			// Flags are cleared only after the children have updated. The next frame then
			// recalculates only if this object or its parent changed again.
			Model.Dirty = SceneObjectModel.DirtyFlags.None;
			ImageModel.Dirty = false;
		}
		
		public virtual void Render(GameTime time)
		{
			// The previous device state is saved here so that rendering to the texture does not
			// disturb later drawing to the screen.
			_oldViewPort = GraphicsDevice.ViewPort;
			_oldCoordinateSystem = GraphicsDevice.CoordinateSystem;
			GraphicsDevice.SetRenderTarget(_renderTarget);
			GraphicsDevice.ViewPort = _viewPort;
			GraphicsDevice.CoordinateSystem = _contentCoordinateSystem;
			GraphicsDevice.Clear(Color.Transparent);
			
			Manager.Begin();
			Manager.PushStates(Effect, BlendState, SamplerState, RasterizeState, StencilState);
			base.Draw(time, Manager);
			Manager.End();
			
			GraphicsDevice.SetRenderTarget(null);
			GraphicsDevice.ViewPort = _oldViewPort;
			GraphicsDevice.CoordinateSystem = _oldCoordinateSystem;
		}
		
		/// <summary>
		/// Left empty so the children appear only inside the texture and are not also drawn in the
		/// normal scene pass.
		/// </summary>
		public override void Draw(GameTime time, SpriteBatchManager manager)
		{ }

	}
}
