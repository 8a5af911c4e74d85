/*
 * Named queue of interval actions played one after another. Step runs the current action and
 * starts the next from the queue as each completes. When the queue runs dry, the channel stops
 * playing, marks itself finished and raises Finished with its id. Status combines the playing
 * flag, the finished flag and the PlayerPaused flag set from outside.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AnimationPlayer.Types;

namespace BRITEVEX.AnimationPlayer.Implementations
{
    internal class AnimationChannel : IChannelState
    {
        private readonly Queue<AbstractIntervalAction> _queue = new Queue<AbstractIntervalAction>();
        private AbstractIntervalAction _current;
        private bool _playing;

        public AnimationChannel(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public bool PlayerPaused { get; set; }

        public ChannelStatus Status
        {
            get
            {
                // When not playing, Status is Finished after the channel ran out of actions and
                // Stopped after Stop or before the first Play. While playing it reports Paused
                // when PlayerPaused is set, though Step never reads that flag.
                if (!_playing)
                    return IsFinished ? ChannelStatus.Finished : ChannelStatus.Stopped;
                return PlayerPaused ? ChannelStatus.Paused : ChannelStatus.Playing;
            }
        }

        public bool IsFinished { get; private set; }

        public event Action<string> Finished;

        public void Add(AbstractIntervalAction action)
        {
            _queue.Enqueue(action);
        }

        public void Play()
        {
            // Play keeps whatever is queued, so actions added after a finish play on the next
            // Play. Playing with an empty queue finishes on the first Step.
            IsFinished = false;
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
            IsFinished = false;
            _current = null;
            // Stop drops the current action without calling End on it and clears the queue.
            _queue.Clear();
        }

        public void Step(float milliseconds)
        {
            if (!_playing)
                return;
            while (true)
            {
                if (_current == null)
                {
                    if (_queue.Count == 0)
                    {
                        Finish();
                        return;
                    }
                    _current = _queue.Dequeue();
                    _current.Begin();
                }
                _current.Step(milliseconds);
                if (!_current.IsDone)
                    return;
                _current = null;
                // Only the first action in a call receives the step time; an action started after
                // another completes within the same call is stepped with 0.
                milliseconds = 0;
            }
        }

        private void Finish()
        {
            _playing = false;
            IsFinished = true;
            var finished = Finished;
            if (finished != null)
                finished(Id);
        }
    }
}
