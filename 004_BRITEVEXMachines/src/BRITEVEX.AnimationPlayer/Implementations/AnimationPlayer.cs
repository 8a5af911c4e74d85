/*
 * Runs named animation channels from a frame pulse. Actions are queued into channels that are
 * created on first use, and each frame steps every channel unless the player is paused. The player
 * subscribes to the pulse on the first Play and unsubscribes in Dispose. The pause flag is kept
 * both here and on every channel, and new channels copy it. Finish callbacks and task-based waits
 * hook each channel's Finished event and detach after it first fires.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.AnimationPlayer.Contracts;

namespace BRITEVEX.AnimationPlayer.Implementations
{
    public class AnimationPlayer : IAnimationPlayer
    {
        /// <summary>
        /// Temporary ids are this prefix plus a running counter: the first call gives
        /// "__temporary_0", the next "__temporary_1".
        /// </summary>
        private const string TemporaryChannelPrefix = "__temporary_";

        private readonly IFramePulse _pulse;
        private readonly IAnimationPlayerLogger _logger;
        private readonly Dictionary<string, AnimationChannel> _channels;
        private bool _subscribed;
        private bool _paused;
        private int _temporaryCount;

        public AnimationPlayer(IFramePulse pulse, int threadCount, IAnimationPlayerLogger logger)
        {
            _pulse = pulse;
            _logger = logger;
            // threadCount only sets the dictionary's initial capacity.
            _channels = new Dictionary<string, AnimationChannel>(threadCount);
        }

        public void Play()
        {
            _paused = false;
            SetPaused(false);
            // The guard keeps a second Play from adding OnFrame to the pulse twice, which would
            // step every channel twice per frame.
            if (_subscribed)
                return;
            _subscribed = true;
            _pulse.FramePulsate += OnFrame;
        }

        public void Pause()
        {
            _paused = true;
            SetPaused(true);
        }

        public void Resume()
        {
            _paused = false;
            SetPaused(false);
        }

        public void AddInChannel(string channelId, AbstractIntervalAction action)
        {
            GetOrCreate(channelId).Add(action);
        }

        public void PlayChannel(string channelId)
        {
            Log("play " + channelId);
            GetOrCreate(channelId).Play();
        }

        public void StopChannel(string channelId)
        {
            AnimationChannel channel;
            if (!_channels.TryGetValue(channelId, out channel))
                return;
            Log("stop " + channelId);
            channel.Stop();
        }

        public void PlayInTemporaryChannel(AbstractIntervalAction action)
        {
            var channelId = TemporaryChannelPrefix + _temporaryCount++;
            var channel = GetOrCreate(channelId);
            // The channel removes itself from the dictionary when it raises Finished, so temporary
            // channels do not pile up.
            channel.Finished += id => _channels.Remove(id);
            channel.Add(action);
            channel.Play();
        }

        public IChannelState GetChannelState(string channelId)
        {
            AnimationChannel channel;
            // An unknown id yields a fresh channel that is not registered, so asking for a state
            // never adds a channel.
            return _channels.TryGetValue(channelId, out channel) ? channel : new AnimationChannel(channelId);
        }

        public void RegisterOnChannelFinished(string channelId, Action<string> onFinished)
        {
            var channel = GetOrCreate(channelId);
            // once starts as null so the lambda can refer to itself and unsubscribe before calling
            // onFinished, which makes the callback run at most once.
            Action<string> once = null;
            once = id =>
            {
                channel.Finished -= once;
                onFinished(id);
            };
            channel.Finished += once;
        }

        public Task PlayAndWaitForChannelFinished(string channelId, AbstractIntervalAction action, CancellationToken token)
        {
            AddInChannel(channelId, action);
            // The wait subscribes before PlayChannel, so a Finished raised while the channel
            // starts is still observed.
            var waiting = WaitForChannelFinished(channelId, token);
            PlayChannel(channelId);
            return waiting;
        }

        public Task WaitForChannelFinished(string channelId, CancellationToken token)
        {
            var channel = GetOrCreate(channelId);
            var source = new TaskCompletionSource<bool>();
            Action<string> onFinished = null;
            onFinished = id =>
            {
                channel.Finished -= onFinished;
                source.TrySetResult(true);
            };
            channel.Finished += onFinished;
            // On cancellation the handler is detached and the task is cancelled. Both paths use
            // TrySet calls, so whichever of finish or cancel comes first decides the task's
            // outcome.
            if (token.CanBeCanceled)
            {
                token.Register(() =>
                {
                    channel.Finished -= onFinished;
                    source.TrySetCanceled();
                });
            }
            return source.Task;
        }

        public void Dispose()
        {
            if (_subscribed)
                _pulse.FramePulsate -= OnFrame;
            // Resetting the flag lets a later Play subscribe again.
            _subscribed = false;
            foreach (var channel in _channels.Values)
                channel.Stop();
            _channels.Clear();
        }

        private AnimationChannel GetOrCreate(string channelId)
        {
            AnimationChannel channel;
            if (!_channels.TryGetValue(channelId, out channel))
            {
                // A channel created while the player is paused starts paused.
                channel = new AnimationChannel(channelId) { PlayerPaused = _paused };
                _channels.Add(channelId, channel);
            }
            return channel;
        }

        private void SetPaused(bool paused)
        {
            foreach (var channel in _channels.Values)
                channel.PlayerPaused = paused;
        }

        private void OnFrame(float milliseconds)
        {
            if (_paused)
                return;
            // The channels are stepped over a copy of the values, because handlers run during a
            // step may remove channels from the dictionary, and that would break a live
            // enumeration.
            foreach (var channel in new List<AnimationChannel>(_channels.Values))
                channel.Step(milliseconds);
        }

        private void Log(string text)
        {
            // The logger is optional; with none, messages are dropped.
            if (_logger != null)
                _logger.Log(text);
        }
    }
}
