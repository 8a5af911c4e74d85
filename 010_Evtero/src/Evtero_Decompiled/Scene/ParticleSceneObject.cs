/*
 * A scene object that loads a particle resource by name, builds a running particle system from it,
 * and draws the particles at the object's world position using the resource's blend factors.
 * Initialize loads the resource and sets up the system, blend state and texture name.
 * LoadComponentGfxContent loads the texture into a frame sheet, and UnloadComponentGfxContent
 * disposes it. DrawSelf renders only while a frame sheet exists. The property map exposes the
 * resource name and the emitter's position and angle.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Core;
using Evtero.Graphics;
using Evtero.Particles;
using Evtero.Flash.Core;
using Evtero.Scene;
using Evtero.Serialization;

namespace Evtero.Scene
{
	public class ParticleSceneObject : SceneObject
	{
		private static PropertyMap propertyMap;

		private readonly ParticleRenderer _renderer;

		public string ParticlesName
		{
			get;
			set;
		}

		public AbstractParticleSystem ParticleSystem
		{
			get
			{
				return _particleSystem;
			}
			// Assigning a system starts it at once by calling Begin on it.
			set
			{
				(_particleSystem = value).Begin();
			}
		}

		private BlendState _blendState;

		private AbstractParticleSystem _particleSystem;

		private SpriteFrameSheet _frameSheet;

		private string _particleTextureName;

		protected override PropertyMap GetPropertyMap()
		{
			return propertyMap;
		}

		protected override void RegisterProperties(PropertyMap map)
		{
			map.Register<ParticleSceneObject, string>(
                "Particles",
                (ParticleSceneObject o, string v) => {
                    o.ParticlesName = v;
                },
                (ParticleSceneObject o) => {
                    return o.ParticlesName;
                },
                null);
			// These keys go through ParticleSystem, so they need it to exist, which is after
			// Initialize with a non-empty ParticlesName.
			map.Register<ParticleSceneObject, Vector2D>(
                "EmitterPosition",
                (ParticleSceneObject o, Vector2D v) => {
                    o.ParticleSystem.EmitterPosition = v;
                },
                (ParticleSceneObject o) => {
                    return o.ParticleSystem.EmitterPosition;
                },
                default(Vector2D));
			map.Register<ParticleSceneObject, float>(
                "EmitterAngle",
                (ParticleSceneObject o, float v) => {
                    o.ParticleSystem.Angle=v;
                },
                (ParticleSceneObject o) => {
                    return o.ParticleSystem.Angle;
                },
                0);
			base.RegisterProperties(map);
		}

		static ParticleSceneObject()
		{
			propertyMap = ReflectComponent.CreatePropertyMap<ParticleSceneObject>();
		}
		/// <summary>
		/// Passes no game or content manager to the base.
		/// </summary>
		public ParticleSceneObject()
			: base(null, null)
		{
		}
		public ParticleSceneObject(Game game, IContentManager manager, string particleName)
			: base(game, manager)
		{
			ParticlesName = particleName;
			_renderer = new ParticleRenderer();
		}

		public override void Initialize()
		{
			if (!IsInitialized)
			{
				if (!string.IsNullOrEmpty(ParticlesName))
				{
					ParticleResource particleResource = ContentManager.Load<ParticleResource>(ParticlesName);
					// The builder receives FramePulse and the game's shared random source.
					ParticleSystem = ParticleBuilder.BuildParticle(particleResource, FramePulse, Game.Random);
					// Starts from alpha blending and overrides only the source and destination
					// factors taken from the resource. The resulting state comes from the shared
					// BlendStatesManager.
					BlendDescription description = BlendDescription.AlphaBlend;
					description.SourceBlendFactor = particleResource.BlendFuncSource;
					description.DestinationBlendFactor = particleResource.BlendFuncDestination;
					_blendState = Game.RenderSupport.BlendStatesManager.GetResource(description);
					// Stored so LoadComponentGfxContent can load the particle texture.
					_particleTextureName = particleResource.Texture;
				}
				base.Initialize();
			}
		}

		protected override void LoadComponentGfxContent()
		{
			if (!string.IsNullOrEmpty(_particleTextureName))
			{
				// MakeAssetPath resolves the texture name relative to the particle resource name.
				Texture2D texture = ContentManager.Load<Texture2D>(ContentManager.MakeAssetPath(ParticlesName, _particleTextureName));
				_frameSheet = SpriteFrameSheet.Create(texture);
			}
			base.LoadComponentGfxContent();
		}

		protected override void UnloadComponentGfxContent()
		{
			// Disposed and set to null so DrawSelf draws nothing until the content is loaded
			// again.
			if (_frameSheet != null)
			{
				_frameSheet.Dispose();
				_frameSheet = null;
			}
			base.UnloadComponentGfxContent();
		}

		protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
		{
			bool result = false;
			if (_frameSheet != null)
			{
				// The blend state is pushed only around this render and popped afterwards, so
				// later drawing goes back to the previous states.
				manager.PushStates(_blendState);
				result = _renderer.Render(Model.worldPosition, ColorF.White, ParticleSystem, _frameSheet, manager);
				manager.PopStates();
			}
			// False when there is no frame sheet; otherwise the renderer's result.
			return result;
		}
	}
}
