/*
 * Tracks a ProgressState for each bundle id and which bundle is actively downloading, and raises
 * events when either changes. SetState records states under a lock and raises ProgressStateChanged
 * once per batch. SetActiveProgress swaps the active bundle and reports its progress at once, and
 * Report reads that progress again for later updates. GetState builds a Progress snapshot whose
 * value is 1 for Done, the active bundle's progress if that bundle was asked for, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RemoteResources
{
    public class ProgressReporter<TBundleId> : IProgressReporter
    {
        private readonly Dictionary<TBundleId, ProgressState> _states = new Dictionary<TBundleId, ProgressState>();
        private IDownloadableBundle<TBundleId> _activeBundle;

        /// <summary>
        /// Starts with empty delegates, so raising these events needs no null check.
        /// </summary>
        public event Action<TBundleId[], ProgressState> ProgressStateChanged = delegate { };
        public event Action<TBundleId, float> ProgressChanged = delegate { };

        public Progress<TBundleId> GetState(TBundleId bundleId)
        {
            ProgressState state;
            lock (_states)
            {
                if (!_states.TryGetValue(bundleId, out state))
                {
                    state = ProgressState.Undefined;
                }
            }
            // Reads the field once into a local, so a concurrent SetActiveProgress cannot swap the
            // bundle between the id check and the progress read.
            IDownloadableBundle<TBundleId> active = _activeBundle;
            float value = state == ProgressState.Done ? 1f
                : active != null && EqualityComparer<TBundleId>.Default.Equals(active.Id, bundleId) ? active.Progress : 0f;
            return new Progress<TBundleId> { Id = bundleId, ProgressState = state, Value = value };
        }

        public void SetState(TBundleId bundleId, ProgressState state)
        {
            SetState(new[] { bundleId }, state);
        }

        public void SetState(IEnumerable<TBundleId> bundleIds, ProgressState state)
        {
            TBundleId[] ids = bundleIds.ToArray();
            if (ids.Length == 0)
            {
                return;
            }
            lock (_states)
            {
                foreach (TBundleId id in ids)
                {
                    _states[id] = state;
                }
            }
            ProgressStateChanged(ids, state);
        }

        public void SetActiveProgress(IDownloadableBundle<TBundleId> bundle)
        {
            _activeBundle = bundle;
            Report();
        }

        public void Report()
        {
            IDownloadableBundle<TBundleId> bundle = _activeBundle;
            if (bundle != null)
            {
                ProgressChanged(bundle.Id, bundle.Progress);
            }
        }
    }
}
