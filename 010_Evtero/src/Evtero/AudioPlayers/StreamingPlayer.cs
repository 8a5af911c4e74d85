/*
 * Plays audio from a decoder in chunks, caching every decoded chunk so later rewinds replay from
 * memory instead of decoding again. Rewind resets the read position under a lock and starts a pump
 * loop if none is running. The pump waits for Playing, keeps up to bufferCount chunks submitted
 * ahead, and sleeps for the duration of the oldest queued chunk before topping up. When nothing is
 * left to submit, it runs OnEndReached on the game thread; when looping, that call rewinds the
 * position for the same pump. On exit, the pump clears its token source so the next Rewind starts
 * a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Audio;

namespace Evtero.AudioPlayers
{
    public class StreamingPlayer : AbstractPlayer
    {
        private readonly AudioSupport _audioSupport;
        private readonly IThreadEnvironment _gameThread;
        private readonly int _bufferCount;
        private readonly int _bufferSize;
        /// <summary>
        /// Decoded chunks in playback order. They are kept for the player's lifetime so replays
        /// need no further decoding.
        /// </summary>
        private readonly List<byte[]> _decoded = new List<byte[]>();
        /// <summary>
        /// Guards _decoded, _position and _decoderFinished between Rewind and the pump loop.
        /// </summary>
        private readonly object _lock = new object();
        private bool _decoderFinished;
        /// <summary>
        /// This is the index in _decoded of the next chunk to submit.
        /// </summary>
        private int _position;
        private CancellationTokenSource _pump;

        public StreamingPlayer(AudioSupport audioSupport, IThreadEnvironment gameThread, int bufferCount, int bufferSize)
        {
            _audioSupport = audioSupport;
            _gameThread = gameThread;
            // At least one chunk is always kept in flight.
            _bufferCount = Math.Max(1, bufferCount);
            // A size of zero means the pump derives the chunk size from the decoder's format.
            _bufferSize = bufferSize;
        }

        public StreamingPlayer(IPlatform platform, IAudioDecoder decoder, int bufferCount)
            : this(AudioSupport.Of(platform), platform.GameThreadEnvironment, bufferCount, 0)
        {
            Decoder = decoder;
        }

        public IAudioDecoder Decoder { get; set; }

        protected override void Rewind()
        {
            lock (_lock)
                _position = 0;
            // A pump that is already running is reused, and only the position reset above affects
            // it.
            if (_pump == null || _pump.IsCancellationRequested)
            {
                _pump = new CancellationTokenSource();
                Pump(_pump.Token);
            }
        }

        private async void Pump(CancellationToken token)
        {
            var decoder = Decoder;
            if (decoder == null)
                return;
            var format = decoder.Format;
            // The default is a quarter second of audio. For example, 44100 Hz 16-bit stereo is
            // 176400 bytes per second, giving 44100-byte chunks.
            int size = _bufferSize > 0 ? _bufferSize : Math.Max(1, format.BytesPerSecond / 4);
            // Clamping to at least 1 keeps the chunk-duration division below from dividing by
            // zero.
            double bytesPerSecond = Math.Max(1, format.BytesPerSecond);
            var voice = _audioSupport.VoiceManager.Acquire(format);
            try
            {
                var queued = new Queue<TimeSpan>();
                bool started = false, ended = false;
                while (!token.IsCancellationRequested)
                {
                    var state = State;
                    // As in Play, the first Stopped state is expected before playback starts.
                    if (state == PlayerState.Disposed || (state == PlayerState.Stopped && started))
                        break;
                    if (state != PlayerState.Playing)
                    {
                        await Task.Delay(10).ConfigureAwait(false);
                        continue;
                    }
                    started = true;
                    // Chunks are submitted until bufferCount are queued or the cache and decoder
                    // are exhausted.
                    while (queued.Count < _bufferCount && !ended)
                    {
                        var buffer = NextBuffer(decoder, size);
                        if (buffer == null)
                        {
                            ended = true;
                            break;
                        }
                        voice.Submit(buffer, buffer.Length, Volume);
                        // The queued value is the chunk's play time. For example, 44100 bytes at
                        // 176400 bytes per second is 0.25 s.
                        queued.Enqueue(TimeSpan.FromSeconds(buffer.Length / bytesPerSecond));
                    }
                    // An empty queue means every submitted chunk has had its time. The ended flag
                    // is cleared so a looping rewind can replay the cache. Without looping,
                    // OnEndReached leaves the state Stopped and the next iteration breaks out.
                    if (queued.Count == 0)
                    {
                        ended = false;
                        await OnGameThread(OnEndReached).ConfigureAwait(false);
                        continue;
                    }
                    // One chunk's duration passes per wait, after which the inner loop tops the
                    // queue back up.
                    await Task.Delay(queued.Dequeue()).ConfigureAwait(false);
                }
            }
            finally
            {
                _audioSupport.VoiceManager.Release(voice);
                // The field is cleared so the next Rewind creates a new token source and pump.
                _pump = null;
            }
        }

        /// <summary>
        /// Decodes only when the position has reached the end of the cache. The inner loop keeps
        /// reading because the decoder may return fewer bytes than asked. A read of zero marks the
        /// decoder finished. A short final chunk is stored at its exact length: with a size of
        /// 44100 and only 10000 bytes read, a 10000-byte array is cached. The method returns null
        /// once the cache is exhausted and the decoder is done.
        /// </summary>
        private byte[] NextBuffer(IAudioDecoder decoder, int size)
        {
            lock (_lock)
            {
                if (_position == _decoded.Count && !_decoderFinished)
                {
                    var buffer = new byte[size];
                    int read = 0, count;
                    while (read < size && (count = decoder.Read(buffer, read, size - read)) > 0)
                        read += count;
                    if (read == 0)
                        _decoderFinished = true;
                    else
                        _decoded.Add(read == size ? buffer : buffer.AsSpan(0, read).ToArray());
                }
                return _position < _decoded.Count ? _decoded[_position++] : null;
            }
        }

        private Task OnGameThread(Action action)
        {
            if (_gameThread == null)
            {
                action();
                return Task.CompletedTask;
            }
            return _gameThread.MarshalAsync(action);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _pump != null)
                _pump.Cancel();
            base.Dispose(disposing);
        }
    }
}
