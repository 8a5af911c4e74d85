/*
 * Video-backed scene object that shows one chosen frame from a decoder rather than the player's
 * current frame. Initialize(IVideoDecoder) stores the decoder in a frame source built on the
 * graphics device, and PrepareVideoFrame asks that source for the frame at index Frame.
 * Deinitialize drops the decoder, and Dispose releases the frame source.
 */
using System;
using System.Text;

using Evtero.Scene.Reflection;
using Evtero.Graphics;
using Evtero.Video;

namespace Evtero.Scene
{
    public class VideoSpriteSceneObject : BaseVideoSceneObject
    {
        static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<VideoSpriteSceneObject>();

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            // Frame defaults to 0 and is read each time PrepareVideoFrame runs, so changing it
            // switches the frame shown.
            map.Register<VideoSpriteSceneObject, Int32>("Frame",
                (o, v) => o.Frame = v,
                o => o.Frame,
                0);
            base.RegisterProperties(map);
        }

        readonly VideoFrameSource _videoFrameSource;

        /// <summary>
        /// Leaves the readonly frame source null, so the members that use it need the other
        /// constructor.
        /// </summary>
        public VideoSpriteSceneObject()
        {
        }

        public VideoSpriteSceneObject(Game game, Content.IContentManager manager): 
            base(game, manager)
        {
            _videoFrameSource = new VideoFrameSource(game.GraphicsDevice);
        }

        public VideoFrameSource FrameSource
        {
            get {
                return _videoFrameSource;
            }
        }

        public Int32 Frame
        {
            get;
            set;
        }

        public override void Deinitialize()
        {
            if (IsInitialized) {
                base.Deinitialize();
                // Clearing the decoder after base.Deinitialize lets a later Initialize supply a
                // different one.
                _videoFrameSource.Decoder = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                // The frame source is disposed only on explicit disposal, before the base class
                // cleans up.
                _videoFrameSource.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void Initialize(IVideoDecoder decoder)
        {
            _videoFrameSource.Decoder = decoder;
        }

        protected override VideoFrame PrepareVideoFrame()
        {
            return _videoFrameSource.GetFrame(Frame);
        }
    }
}
