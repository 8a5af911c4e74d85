/*
 * Serves as the abstract base that draws decoded video frames as a texture. Initialize opens the
 * VideoName stream, gets a decoder from the platform, and hands it to the subclass's
 * Initialize(decoder). It then derives the effect type and source frame from the decoder's
 * description. On each draw, the subclass supplies a frame through PrepareVideoFrame, which is
 * bound to the composed effect and drawn through a TextureRenderer inside pushed render states.
 * EffectChanged recomposes the effect whenever the object's Effect changes.
 */
using System;

using Evtero.Content;
using Evtero.Graphics;
using Evtero.Video;

using OpenTK;
using OpenTK.Graphics;


namespace Evtero.Scene
{
	public abstract class BaseVideoSceneObject : SceneObject
	{
		private readonly TextureRenderer _textureRenderer;


		private readonly IVideoFrameEffectBinder _binder;


		/// <summary>
		/// Chosen by the binder from the video description and combined with the object's Effect
		/// when composing.
		/// </summary>
		private Type _effectType;


		private Effect _effect;



		#region Property Map

		protected override void RegisterProperties(PropertyMap map)
		{
			map.Register<BaseVideoSceneObject, DimensionSource>("DimensionSource", 
				(o, v) => { o._textureRenderer.DimensionSource = v; }, 
				o => o._textureRenderer.DimensionSource, 
				DimensionSource.Frame);
			map.Register<BaseVideoSceneObject, string>("VideoName",
				(o, v) => { o.VideoName = v; }, o => o.VideoName);

			base.RegisterProperties(map);
		}

		#endregion



		#region Construction / Destruction

		protected BaseVideoSceneObject()
		{
		}


		protected BaseVideoSceneObject(Game game, IContentManager manager)
			: base(game, manager)
		{
			_binder = VideoFrameEffectBinder.DefaultBinder;

			_textureRenderer = new TextureRenderer();

			EffectChanged += OnEffectChanged;
		}

		#endregion



		public string VideoName {get; set;}



		public override void Initialize()
		{
			// Makes repeated Initialize calls no-ops.
			if (IsInitialized)
				return;

			if (!string.IsNullOrEmpty(VideoName))
			{
				var stream = ContentManager.OpenStream(VideoName);
				
				// An empty name or a missing stream skips decoder setup, but the base is still
				// initialized.
				if (stream != null)
				{
					var videoDecoder = Game.Platform.ContentProviderFactory.GetVideoDecoder(stream);

					// The subclass receives the decoder before the render parameters are derived
					// from it.
					Initialize(videoDecoder);
					SetRenderParameters(videoDecoder);
				}
			}

			base.Initialize();
		}


		public override void Deinitialize()
		{
			if (IsInitialized)
			{
				base.Deinitialize();
				// Clears the frame texture after base deinitialization so the renderer holds no
				// texture.
				_textureRenderer.Texture = null;
			}
		}


		protected abstract void Initialize(IVideoDecoder decoder);


		protected abstract VideoFrame PrepareVideoFrame();


		protected void SetRenderParameters(IVideoDecoder decoder)
		{
			if (decoder != null)
			{
				var video = decoder.Description;

				_effectType = _binder.Description2EffectType(video);
				// The source rectangle covers the whole frame; for example, a 1280x720 video gives
				// (0, 0, 1280, 720).
				_textureRenderer.SourceFrame = new Rectangle(0, 0,
					(int)video.FrameWidth, (int)video.FrameHeight);

				_effect = Game.EffectRegistrator.ComposeEffect(Effect, _effectType);
			}
		}


		private void OnEffectChanged(Effect effect)
		{
			_effect = Game.EffectRegistrator.ComposeEffect(effect, _effectType);
		}



		protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
		{
			bool interrupt = false;
			var videoFrame = PrepareVideoFrame();

			// With no frame, nothing is drawn and false is returned.
			if (videoFrame != null)
			{
				_binder.SetupEffect(_effect, videoFrame);

				_textureRenderer.Texture = videoFrame.FrameTexture;


				if (_effect != null)
				{
					ImageModel.ApplyParams(_effect);
					
					if (processedCustomModels != null)
						processedCustomModels.ApplyEffectParams(_effect);
				}

				// Only the effect is pushed; the other states are passed as null.
				manager.PushStates(_effect, null, null, null, null);
				interrupt = _textureRenderer.Draw(Model.worldPosition, Model.origin,
					Model.worldTransform, Model.worldColor, Model.size, manager);
				manager.PopStates();
			}

			return interrupt;
		}
	}
}
