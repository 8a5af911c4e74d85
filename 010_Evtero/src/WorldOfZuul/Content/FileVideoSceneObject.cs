/*
 * Shows a video as a scene object by handing an IVideoDecoder to a VideoPlayer and returning the
 * player's current frame whenever the base class asks for one. The constructors that take a Game
 * create the player once, and the object uses that player for the rest of its life. Start and
 * Stop, the scripted "Play" and "Stop" calls, and the "Loop" property all act on this same player.
 * Deinitialize detaches the decoder, while Dispose releases the player itself.
 */
using Evtero.Video;
using Evtero.Content;
using Evtero.Scene;
using Evtero;

namespace Evtero.SceneV2
{
    public class VideoSceneObject : BaseVideoSceneObject
    {
        #region Fields

        private readonly VideoPlayer _videoPlayer;

        /// <summary>
        /// Both maps are built once per type and shared by every instance, and GetPropertyMap and
        /// GetMethodMap hand them back.
        /// </summary>
        private static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<VideoSceneObject>();
        private static readonly MethodMap methodMap = ReflectComponent.CreateMethodMap<VideoSceneObject>();

        #endregion

        #region Constructors

        public VideoSceneObject()
        {
        }

        public VideoSceneObject(Game game, IContentManager manager) : base(game, manager)
        {
            // The player is tied to the platform and to the base's FramePulse member when it is
            // created.
            _videoPlayer = new VideoPlayer(Game.Platform, FramePulse);
        }

        public VideoSceneObject(Game game) : this(game, null)
        {
        }

        #endregion

        #region Properties and Declarations

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override MethodMap GetMethodMap()
        {
            return methodMap;
        }

        protected override void RegisterMethods(MethodMap map)
        {
            // "Play" restarts from position 0, so it has the same effect as Start.
            map.Register<VideoSceneObject>("Play", (o) => { o.VideoPlayer.Start(0); });
            map.Register<VideoSceneObject>("Stop", (o) => { o.VideoPlayer.Stop(); });
            base.RegisterMethods(map);
        }
        
        protected override void RegisterProperties(PropertyMap map)
        {
            // "Loop" reads and writes the player's own Loop flag, so the property holds no
            // separate copy of the value.
            map.Register<VideoSceneObject, bool>("Loop", (o, v) => { o.VideoPlayer.Loop = v; }, (o) => o.VideoPlayer.Loop, false);
            base.RegisterProperties(map);
        }

        public void Start()
        {
            _videoPlayer.Start(0);
        }

        public void Stop()
        {
            _videoPlayer.Stop();
        }

        public VideoPlayer VideoPlayer
        {
            get
            {
                return _videoPlayer;
            }
        }

        #endregion

        #region Methods

        public override void Deinitialize()
        {
            // The guard makes a second Deinitialize call do nothing, and the decoder is detached
            // only after the base class has run.
            if (IsInitialized)
            {
                base.Deinitialize();
                _videoPlayer.VideoDecoder = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The player is released only on the disposing path, and always before the base
                // class disposes.
                _videoPlayer.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void Initialize(IVideoDecoder decoder)
        {
            _videoPlayer.VideoDecoder = decoder;
        }

        protected override VideoFrame PrepareVideoFrame()
        {
            return _videoPlayer.CurrentFrame;
        }

        #endregion
    }
}
