/*
 * Wraps a native adaptive bitrate player in a scene node and turns its event-driven startup into
 * an awaitable result. InitializeContentAsync sets the source and waits in WaitInitWithDelaySafe,
 * which races a completion source fed by the first FrameAvailable event against a MaxInitTime
 * delay. OnFrameAvailable, OnVideoPlayerError and the caller's StopToken all end that wait by
 * cancelling the shared linked delay source. After a successful wait the render size is fitted to
 * the frame bounds. Without a native player the node is not added, playback members do nothing and
 * initialization reports Failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Threading;
using Evtero.Video;
using Evtero.Video.Connections;

namespace BRITEVEX.VideoPlayer.View.Adaptive
{
    public class AdaptiveVideoPlayer : VideoPlayerBase, IAdaptiveVideoPlayer
    {
        private const VideoPlayerType Identifier = VideoPlayerType.AdaptiveVideoPlayer;

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("AdaptiveVideoPlayer");

        private readonly VideoPlayerNode _videoPlayer;
        private readonly TaskCompletionSource<Unit> _initSource;
        private readonly Task _initTask;

        private string _url;
        private CancellationTokenSource _delayCancellationSource;

        public event Action OnLastFrameReached = () => { };
        public event Action<Exception> OnExceptionOccured = _ => { };

        public AdaptiveVideoPlayer(Game game, Size textureLimits, int maxInitTime = 10000) : base(game, maxInitTime)
        {
            _videoPlayer = new VideoPlayerNode(game);

            // On an unsupported platform construction stops here, leaving _initSource and
            // _initTask null; the IsSupported guards elsewhere keep them from being touched.
            if (!IsSupported)
            {
                Log.Error("Adaptive bitrate video is not supported for current platform.");
                return;
            }

            AddChild(_videoPlayer);
            _initSource = new TaskCompletionSource<Unit>();
            _initTask = _initSource.Task;
            NativePlayer.FrameBounds = textureLimits;
            NativePlayer.MediaFailed += OnVideoPlayerError;
        }

        public Size VideoAreaSize => _videoPlayer.TextureRenderer.Size;

        Evtero.Video.IVideoPlayer NativePlayer => _videoPlayer.PlayerComponent.Player;
        bool IsSupported => NativePlayer != null;

        public async Task<VideoPlayerInitResult> InitializeContentAsync(string url, CancellationToken stopToken = default)
        {
            if (!IsSupported)
            {
                return VideoErrorGenericReport("Adaptive bitrate video is not supported for current platform.");
            }

            if (string.IsNullOrEmpty(url))
                return VideoErrorGenericReport("Url for adaptive bitrate video is null or empty.");

            _url = url;
            // StopToken is set before the wait because WaitInitWithDelaySafe links to it and
            // OnFrameAvailable checks it.
            StopToken = stopToken;

            // Subscribed before the source is assigned and Initialize runs, so a frame produced
            // during initialization reaches OnFrameAvailable.
            NativePlayer.FrameAvailable += OnFrameAvailable;
            var source = new VideoDataSourceDescription(url);
            _videoPlayer.PlayerComponent.SourceDescription = source;
            this.Initialize();
            var result = await WaitInitWithDelaySafe();
            if (result != VideoPlayerInitResult.Successful)
            {
                return result;
            }

            // MediaEnded is wired only after a successful wait, so a failed or cancelled init does
            // not raise OnLastFrameReached.
            NativePlayer.MediaEnded += LastFrameReached;

            return CalculateResolution();
        }

        public void Play()
        {
            if (!IsSupported)
                return;

            NativePlayer.Play();
        }

        public void Pause()
        {
            if (!IsSupported)
                return;

            NativePlayer.Pause();
        }

        public Task Reset()
        {
            if (IsSupported)
            {
                NativePlayer.PlaybackPosition = 0;
            }

            return Task.CompletedTask;
        }

        public float Volume
        {
            // Reads 0 when there is no native player.
            get => NativePlayer?.Volume ?? 0f;
            set
            {
                if (IsSupported)
                {
                    NativePlayer.Volume = value;
                }
            }
        }

        public override VideoPlayerType PlayerType => VideoPlayerType.AdaptiveVideoPlayer;

        private VideoPlayerInitResult CalculateResolution()
        {
            var frame = NativePlayer.GetFrame();
            if (frame != null)
            {
                _videoPlayer.PlayerComponent.CalculateRenderSize(frame, out var size);
                if (size.IsValueZero || frame.SourceRect.Width < 0)
                {
                    return VideoErrorGenericReport("Video frame size is invalid");
                }

                // Scales the frame's render size by the largest whole factor that fits both
                // bounds. A 640x360 frame within 1920x1080 gives factors 3 and 3 and becomes
                // 1920x1080, while a 2560x1440 frame gives 0 and 0 and becomes 0x0.
                var textLimits = NativePlayer.FrameBounds;
                int scaleX = textLimits.Width / size.Width;
                int scaleY = textLimits.Height / size.Height;

                size.Width *= scaleX < scaleY ? scaleX : scaleY;
                size.Height *= scaleX < scaleY ? scaleX : scaleY;

                _videoPlayer.TextureRenderer.Size = size;

                return VideoPlayerInitResult.Successful;
            }

            return VideoErrorGenericReport("Not available to get video frame size");
        }

        private async Task<VideoPlayerInitResult> WaitInitWithDelaySafe()
        {
            // The linked source lets the caller's StopToken, OnFrameAvailable and
            // OnVideoPlayerError all cancel the delay and so wake Task.WhenAny early.
            _delayCancellationSource = CancellationTokenSource.CreateLinkedTokenSource(StopToken);
            Task delayTask = null;
            Task finished = null;
            // If Task.Delay throws, for example for a negative MaxInitTime other than -1,
            // delayTask and finished both stay null and compare equal below. The result is then
            // Overtime unless StopToken is cancelled.
            try
            {
                delayTask = Task.Delay(MaxInitTime, _delayCancellationSource.Token);
                finished = await Task.WhenAny(_initTask, delayTask);
            }
            catch
            {
                /* ignored */
            }

            // Resumes on the game thread, so the checks and the later work in
            // InitializeContentAsync, such as subscribing MediaEnded and resizing the renderer,
            // run there.
            await SwitchContext.To(Game.GameThreadEnvironment, false);

            // Checked before the timeout comparison because a caller cancellation also cancels the
            // delay, which would otherwise look like an overtime.
            if (StopToken.IsCancellationRequested)
            {
                return ContentInitCancelReport();
            }

            // The delay finishing first means no frame arrived: either MaxInitTime elapsed or
            // OnVideoPlayerError cancelled it. A media error is therefore returned as Overtime
            // after its own error report.
            if (finished == delayTask)
            {
                VideoErrorGenericReport($"Adaptive bitrate video {_url} didn't initialized after {MaxInitTime} milliseconds.");
                return VideoPlayerInitResult.Overtime;
            }

            return VideoPlayerInitResult.Successful;
        }

        private void OnFrameAvailable()
        {
            // Unsubscribes itself so only the first frame completes initialization.
            NativePlayer.FrameAvailable -= OnFrameAvailable;

            if (StopToken.IsCancellationRequested)
                return;

            // The result is set before the delay is cancelled, so _initTask is already complete
            // when the delay ends.
            _initSource.TrySetResult(Unit.Nothing);
            _delayCancellationSource?.Cancel();
        }

        /// <summary>
        /// An async void event handler: it returns to the game thread, wakes a pending wait and
        /// raises OnExceptionOccured through VideoErrorGenericReport.
        /// </summary>
        private async void OnVideoPlayerError(VideoPlayerError error)
        {
            await SwitchContext.To(Game.GameThreadEnvironment, false);
            _delayCancellationSource?.Cancel();
            VideoErrorGenericReport($"Adaptive bitrate video player error \"{error}\"");
        }

        /// <summary>
        /// Logs, raises OnExceptionOccured and yields Failed, so callers can return it directly.
        /// </summary>
        private VideoPlayerInitResult VideoErrorGenericReport(string exceptionMessage)
        {
            Log.Error(exceptionMessage);
            OnExceptionOccured(new Exception(exceptionMessage));
            return VideoPlayerInitResult.Failed;
        }

        private VideoPlayerInitResult ContentInitCancelReport()
        {
            Log.Warn($"Adaptive bitrate video {_url} initialization was cancelled.");
            return VideoPlayerInitResult.Canceled;
        }

        /// <summary>
        /// Marshals MediaEnded onto the game thread before raising OnLastFrameReached.
        /// </summary>
        private async void LastFrameReached()
        {
            await SwitchContext.To(Game.GameThreadEnvironment, false);
            OnLastFrameReached();
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are detached only when a native player exists, since the constructor
            // subscribed none otherwise.
            if (disposing && IsSupported)
            {
                NativePlayer.FrameAvailable -= OnFrameAvailable;
                NativePlayer.MediaFailed -= OnVideoPlayerError;
                NativePlayer.MediaEnded -= LastFrameReached;
            }

            base.Dispose(disposing);
        }
    }
}
