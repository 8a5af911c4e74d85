/*
 * Base feature manager with a FIFO queue of pending features, at most one running feature and the
 * last feature that ran or was skipped. Features move from AddFeature to Start, which dequeues
 * into CurrentlyRunningFeature, and then to Finish, which moves it to LastRunningFeature. Skip
 * sends the head of the queue straight to LastRunningFeature without running it, and Reset clears
 * all three. Calls in the wrong order throw InvalidOperationException. Subclasses fill the queue
 * from spin responses and trigger messages in Update and UpdateByMessages.
 */
using System;
using System.Collections.Generic;
using Linq.Extras;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core
{
    public abstract class FeatureManagersBase : IManageableFeature
    {
        readonly Queue<FeatureItem> _featuresQueue = new Queue<FeatureItem>();

        public FeatureItem CurrentlyRunningFeature { get; private set; }

        public FeatureItem LastRunningFeature { get; private set; }

        /// <summary>
        /// Duplicates are queued separately, so the same id can run more than once.
        /// </summary>
        public void AddFeature(int id, string trigger, int triggerId)
        {
            _featuresQueue.Enqueue(new FeatureItem(id, trigger, triggerId));
        }

        public void AddFeature(int id, string trigger)
        {
            AddFeature(id, trigger, NoTriggerId);
        }

        /// <summary>
        /// Trigger id used by the two-argument AddFeature overload.
        /// </summary>
        public const int NoTriggerId = -1;

        public FeatureItem GetNextFeature
        {
            get
            {
                // Peeks without removing, so reading this repeatedly returns the same item until
                // Start or Skip runs.
                if (_featuresQueue.IsNullOrEmpty())
                {
                    throw new InvalidOperationException("Features queue is empty, add new one.");
                }
                return _featuresQueue.Peek();
            }
        }

        public FeatureItem GetLastFeature
        {
            get
            {
                // Set only by Finish or Skip, so this throws until one of them has run, and again
                // after Reset.
                if (LastRunningFeature == null)
                {
                    throw new InvalidOperationException("Features queue is empty, add new one.");
                }
                return LastRunningFeature;
            }
        }

        /// <summary>
        /// Example: after AddFeature(5) and AddFeature(7), Start makes 5 current and HasNextFeature
        /// stays true for 7. A second Start before Finish throws. Start on an empty queue also
        /// throws, from Queue&lt;T&gt;.Dequeue.
        /// </summary>
        public void Start()
        {
            if (CurrentlyRunningFeature != null)
            {
                throw new InvalidOperationException("Stop currently running feature before starting new one.");
            }

            CurrentlyRunningFeature = _featuresQueue.Dequeue();
        }

        public void Finish()
        {
            if(CurrentlyRunningFeature == null)
            {
                throw new InvalidOperationException("No feature is currently running.");
            }

            // The queue is untouched; the next Start dequeues the following item.
            LastRunningFeature = CurrentlyRunningFeature;
            CurrentlyRunningFeature = null;
        }

        /// <summary>
        /// Unlike Start, this works while a feature is running and leaves CurrentlyRunningFeature
        /// unchanged.
        /// </summary>
        public void Skip()
        {
            if (_featuresQueue.IsNullOrEmpty())
            {
                throw new InvalidOperationException("Features queue is empty, add new one.");
            }

            LastRunningFeature = _featuresQueue.Dequeue();
        }

        public void Reset()
        {
            _featuresQueue.Clear();

            CurrentlyRunningFeature = null;
            LastRunningFeature = null;
        }

        public bool IsFeatureRunning
        {
            get { return CurrentlyRunningFeature != null; }
        }

        public bool HasNextFeature
        {
            get { return !_featuresQueue.IsNullOrEmpty(); }
        }

        public abstract void Update(SpinResponseEx spinResponse);

        public abstract void UpdateByMessages(IEnumerable<NreFeaturesTrigger> messages);
    }
}
