/*
 * Scene object that draws the current frame of a video player through a texture renderer. It
 * either creates and owns its player, loading a decoder for VideoName during Initialize, or shares
 * one passed in or assigned later, with AddReference and Release keeping the count. When a decoder
 * becomes known, its description picks an effect type and the source frame size, and the object's
 * effect is composed with that type; the same composition reruns whenever the effect changes.
 * DrawSelf binds the frame to the composed effect, pushes its states, draws and pops them.
 */
using System;
using System.IO;

using Evtero.Scene.Reflection;
using Evtero.Graphics;
using Evtero.Video;

namespace Evtero.Scene
{
    public class VideoSceneObject : SceneObject
    {
        /// <summary>
        /// Static, so one map serves every VideoSceneObject instance.
        /// </summary>
        static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<VideoSceneObject>();

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            // DimensionSource and Loop are forwarded to the renderer and player rather than stored
            // here, so reading or writing Loop needs a non-null player.
            map.Register<VideoSceneObject, DimensionSource>("DimensionSource",
                (o, v) => o._textureRenderer.DimensionSource = v,
                o => o._textureRenderer.DimensionSource,
                DimensionSource.Frame);
            map.Register<VideoSceneObject, string>("VideoName",
                (o, v) => o.VideoName = v,
                o => o.VideoName,
                null);
            map.Register<VideoSceneObject, bool>("Loop",
                (o, v) => o.VideoPlayer.Loop = v,
                o => o.VideoPlayer.Loop,
                false);
            base.RegisterProperties(map);
        }

        readonly TextureRenderer _textureRenderer;

        readonly IVideoFrameEffectBinder _binder;

        /// <summary>
        /// True only when this object created the player; only then does it load and clear the
        /// player's decoder itself.
        /// </summary>
        bool _ownPlayer;

        Effect _effect;

        VideoPlayer _videoPlayer;

        /// <summary>
        /// Effect type picked from the decoder description; it stays null until a decoder is seen,
        /// and OnEffectChanged composes with whatever value it holds.
        /// </summary>
        Type _effectType;

        /// <summary>
        /// Leaves every field unset, including the readonly renderer and binder, so members that
        /// use them need the other constructor.
        /// </summary>
        public VideoSceneObject()
        {
        }

        public VideoSceneObject(Game game, Content.IContentManager manager, VideoPlayer vp = null):
            base(game, manager)
        {
            _binder = VideoFrameEffectBinder.DefaultBinder;
            _textureRenderer = new TextureRenderer();
            // A supplied player is shared, not owned: Initialize and Deinitialize leave its
            // decoder alone.
            if (vp != null) {
                _videoPlayer = vp;
                _ownPlayer = false;
            }
            else {
                _videoPlayer = new VideoPlayer(Game.Platform, FramePulse);
                _ownPlayer = true;
            }
            // Both branches add a reference, which the Release in Dispose or in the VideoPlayer
            // setter balances.
            _videoPlayer.AddReference();
            EffectChanged += OnEffectChanged;
        }

        public string VideoName
        {
            get;
            set;
        }

        public VideoPlayer VideoPlayer
        {
            get
            {
                return _videoPlayer;
            }
            set
            {
                // After any change of player, _ownPlayer is false, so Initialize will not load
                // VideoName into the new player.
                if (value != _videoPlayer) {
                    if (_videoPlayer != null) {
                        _videoPlayer.Release();
                    }
                    _ownPlayer = false;
                    _videoPlayer = value;
                    if (_videoPlayer != null) {
                        _videoPlayer.AddReference();
                        // A decoder the new player already holds updates the source frame and
                        // effect at once, without waiting for Initialize.
                        SetRenderParameters(_videoPlayer.VideoDecoder);
                    }
                }
            }
        }

        public TextureRenderer TextureRenderer
        {
            get {
                return _textureRenderer;
            }
        }

        public override void Initialize()
        {
            if (!IsInitialized) {
                // A decoder is loaded only for an owned player with a non-empty name; a null
                // stream leaves the player's current decoder in place.
                if (!String.IsNullOrEmpty(VideoName) && _ownPlayer) {
                    Stream stream = ContentManager.OpenStream(VideoName);
                    if (stream != null) {
                        var decoder = Game.Platform.ContentProviderFactory.GetVideoDecoder(stream);
                        _videoPlayer.VideoDecoder = decoder;
                    }
                }
                // Runs for shared players too, using whatever decoder they already hold.
                if (_videoPlayer != null) {
                    SetRenderParameters(_videoPlayer.VideoDecoder);
                }
                base.Initialize();
            }
        }

        /// <summary>
        /// Does nothing for a null decoder; otherwise, for example, a 640x360 description gives
        /// SourceFrame (0, 0, 640, 360), and the binder's effect type is composed with the current
        /// Effect.
        /// </summary>
        private void SetRenderParameters(IVideoDecoder decoder)
        {
            if (decoder != null) {
                var description = decoder.Description;
                _effectType = _binder.Description2EffectType(description);
                _textureRenderer.SourceFrame = new Rectangle(
                    0, 0,
                    (int)description.FrameWidth,
                    (int)description.FrameHeight);
                _effect = Game.EffectRegistrator.ComposeEffect(Effect, _effectType);
            }
        }

        private void OnEffectChanged(Effect effect)
        {
            // Recomposes with the last effect type, which is still null if no decoder has been
            // seen.
            _effect = Game.EffectRegistrator.ComposeEffect(effect, _effectType);
        }

        public override void Deinitialize()
        {
            if (IsInitialized) {
                base.Deinitialize();
                _textureRenderer.Texture = null;
                // Clearing the decoder of an owned player means the next Initialize opens
                // VideoName again.
                if (_ownPlayer) {
                    _videoPlayer.VideoDecoder = null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the reference taken in the constructor or setter, whether or not the player
            // is owned.
            if (disposing && _videoPlayer != null) {
                _videoPlayer.Release();
            }
            base.Dispose(disposing);
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            bool result = false;
            if (_videoPlayer != null) {
                var videoFrame = _videoPlayer.CurrentFrame;
                // With no frame available nothing is drawn and false is returned.
                if (videoFrame != null) {
                    _textureRenderer.Texture = videoFrame.FrameTexture;
                    _binder.SetupEffect(_effect, videoFrame);
                    if (_effect != null) {
                        // Image-model and custom-model parameters are applied after the binder has
                        // set up the effect, so all of them are in place before its states are
                        // pushed.
                        ImageModel.ApplyParams(_effect);
                        if (processedCustomModels != null) {
                            processedCustomModels.ApplyEffectParams(_effect);
                        }
                    }
                    // PushStates and PopStates bracket the draw so the effect's states apply only
                    // to this quad.
                    manager.PushStates(_effect);
                    result = _textureRenderer.Draw(
                        worldState.worldPosition,
                        worldState.origin,
                        worldState.worldTransform,
                        worldState.worldColor,
                        worldState.size,
                        manager);
                    manager.PopStates();
                }
            }
            return result;
        }
    }
}
