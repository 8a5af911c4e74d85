/*
 * Plays video from a stream supplied by an IVideoStreamProvider through a buffered streaming node.
 * Initialization and Reset share ResetStream, which swaps in a fresh stream and reinitializes the
 * node. It then polls the decoder every CheckInitFrequency milliseconds until it is ready or
 * MaxInitTime has passed. Volume is kept in _volume and applied to the node only once the decoder
 * is initialized, so playback stays muted until then.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.VideoPlayer.Provider;

namespace BRITEVEX.VideoPlayer.View.Regular
{
    public class RegularVideoPlayer : VideoPlayerBase, IRegularVideoPlayer
    {
        private const VideoPlayerType Identifier = VideoPlayerType.RegularVideoPlayer;

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("RegularVideoPlayer");

        private readonly int _checkInitFrequency;
        private readonly VideoBufferedStreamingNode _videoPlayer;

        private IVideoStreamProvider _streamProvider;
        private Stream _currentStream;
        private float _volume;

        public event Action OnLastFrameReached = () => { };

        public event Action<Exception> OnExceptionOccured = _ => { };

        public RegularVideoPlayer(Game game,
                                  Size textureLimits,
                                  int maxInitTime = 10000,
                                  int checkInitFrequency = 50) : base(game, maxInitTime)
        {
            _checkInitFrequency = checkInitFrequency;
            _videoPlayer = new VideoBufferedStreamingNode(game)
            {
                BoundingRect = new Rectangle(textureLimits)
            };

            AddChild(_videoPlayer);

            _videoPlayer.LastFrameReached += () => OnLastFrameReached();

            _videoPlayer.ExceptionOccured += (ex) =>
            {
                OnExceptionOccured(ex);
            };

            // The node starts muted; OnContentInitialized later applies this stored volume once
            // the decoder is ready.
            _volume = 1.0f;
            _videoPlayer.Volume = 0.0f;
        }

        public Size VideoAreaSize => new Size((int)_videoPlayer.VideoDescription.FrameWidth,
                                                (int)_videoPlayer.VideoDescription.FrameHeight);

        bool IsContentInitialized => _videoPlayer.IsDecoderInitialized;

        private void OnContentInitialized() => _videoPlayer.Volume = _volume;

        public float Volume
        {
            get => _volume;
            set
            {
                _volume = value;
                // Before initialization the value is only stored, to be applied by
                // OnContentInitialized.
                if (!IsContentInitialized)
                {
                    return;
                }

                _videoPlayer.Volume = value;
            }
        }

        public Task<VideoPlayerInitResult> InitializeContentAsync(IVideoStreamProvider streamProvider, CancellationToken stopToken = default)
        {
            _streamProvider = streamProvider;
            StopToken = stopToken;
            return ResetStream();
        }

        public void Play() => _videoPlayer.Paused = false;

        public void Pause() => _videoPlayer.Paused = true;

        public Task Reset() => ResetStream();
        public override VideoPlayerType PlayerType => VideoPlayerType.RegularVideoPlayer;

        private async Task<VideoPlayerInitResult> ResetStream()
        {
            // The previous stream is disposed only after the provider has returned the next one.
            var prevStream = _currentStream;
            _currentStream = await _streamProvider.GetVideoStream(StopToken);

            prevStream?.Dispose();

            // On cancellation the whole player, including the new stream, is disposed and Canceled
            // is returned.
            if (StopToken.IsCancellationRequested)
            {
                this.Dispose();
                return VideoPlayerInitResult.Canceled;
            }

            _videoPlayer.BufferedStream.ReAssign(_currentStream);
            this.ReInitialize();

            return await InitializeContentHandler();
        }

        private async Task<VideoPlayerInitResult> InitializeContentHandler()
        {
            // Polls MaxInitTime / _checkInitFrequency times using integer division. The defaults
            // give 10000 / 50 = 200 checks 50 ms apart; a frequency above MaxInitTime gives zero
            // checks and an immediate timeout failure.
            for (var i = 0; i < MaxInitTime / _checkInitFrequency; i++)
            {
                if (IsContentInitialized)
                {
                    OnContentInitialized();
                    return VideoPlayerInitResult.Successful;
                }

                try
                {
                    await Task.Delay(_checkInitFrequency, StopToken);
                }
                catch (TaskCanceledException)
                {
                    // Cancellation during polling returns Canceled without disposing the player,
                    // unlike the cancellation path in ResetStream.
                    return VideoPlayerInitResult.Canceled;
                }
            }

            // A timeout here is reported as Failed, not Overtime.
            var exceptionMessage = string.Format(RegularVideoPlayerErrorMessage.OvertimeError,
                                                 _streamProvider.VideoUrl,
                                                 MaxInitTime);

            return VideoErrorGenericReport(exceptionMessage);
        }

        private VideoPlayerInitResult VideoErrorGenericReport(string exceptionMessage)
        {
            Log.Error(exceptionMessage);
            OnExceptionOccured(new Exception(exceptionMessage));
            return VideoPlayerInitResult.Failed;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the stream currently held; the provider reference is dropped but not
            // disposed.
            if (disposing)
            {
                _streamProvider = null;
                _currentStream?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
