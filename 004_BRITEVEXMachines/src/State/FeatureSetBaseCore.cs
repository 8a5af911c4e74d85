/*
 * Groups the parts of one feature: a detector, a data builder, and an optional action source and
 * resource monitor. Subclass factories create all four, and Initialize initializes them with the
 * same context. Initialize must run before the part properties are read. Detector, DataBuilder and
 * ActionSource throw when their part is missing, while ResourceMonitor only logs and returns null.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    using System;
    using FeatureEvent;

    public abstract class FeatureSetBaseCore
    {
        private FeatureDetectorBase _detectorCore;
        private FeatureDataBuilderBase _dataBuilderCore;
        private FeatureActionSourceBaseCore _actionSourceCore;
        private FeatureResourceMonitorBaseCore _resourceMonitor;

        /// <summary>
        /// Taken from the context in Initialize; ResourceMonitor writes to it when there is no
        /// monitor.
        /// </summary>
        private IFeatureBuilderLogWriter _featureSetLogWriter;

        public abstract string Id
        {
            get;
        }

        protected abstract FeatureDetectorBase CreateFeatureDetector();

        protected abstract FeatureDataBuilderBase CreateFeatureDataBuilder();

        /// <summary>
        /// Defaults to true; subclasses can return false.
        /// </summary>
        public virtual bool ShouldWriteLog
        {
            get { return true; }
        }

        public FeatureDetectorBase Detector
        {
            get
            {
                if (this._detectorCore != null)
                {
                    return this._detectorCore;
                }

                // Reached when read before Initialize; the message names the feature by Id.
                throw new InvalidOperationException(string.Format("DetectorCore is null for feature '{0}'", Id));
            }
        }

        public FeatureDataBuilderBase DataBuilder
        {
            get
            {
                if (this._dataBuilderCore != null)
                {
                    return this._dataBuilderCore;
                }

                throw new InvalidOperationException(string.Format("DataBuilderCore is null for feature '{0}'", Id));
            }
        }

        public FeatureActionSourceBaseCore ActionSource
        {
            get
            {
                if (this._actionSourceCore != null)
                {
                    return this._actionSourceCore;
                }

                throw new InvalidOperationException(string.Format("ActionBuilderCore is null for feature '{0}'", Id));
            }
        }

        public FeatureResourceMonitorBaseCore ResourceMonitor
        {
            get
            {
                // A missing monitor is logged on every read and null is returned, so callers must
                // check the result.
                if (_resourceMonitor == null)
                {
                    _featureSetLogWriter.WriteToLog(Id,
                        "FeatureResourceMonitor is null'");
                }

                return _resourceMonitor;
            }
        }

        public void Initialize(IFeatureInitializeContext featureInitializeContext)
        {
            _featureSetLogWriter = featureInitializeContext.FeatureLogWriter;

            // Detector and data builder are created and initialized in this order, one after the
            // other, with no null check.
            this._detectorCore = CreateFeatureDetector();
            _detectorCore.Initialize(featureInitializeContext);

            this._dataBuilderCore = CreateFeatureDataBuilder();
            _dataBuilderCore.Initialize(featureInitializeContext);

            // Action source and monitor are optional; a null from their factory skips their
            // initialization.
            this._actionSourceCore = CreateFeatureActionSourceBase();
            if (_actionSourceCore != null)
            {
                _actionSourceCore.Initialize(featureInitializeContext);
            }

            this._resourceMonitor = CreateFeatureResourceMonitorBase();
            if (_resourceMonitor != null)
            {
                _resourceMonitor.Initialize(featureInitializeContext);
            }
        }

        /// <summary>
        /// Default returns null; FeatureSetBase overrides both hooks to route them to its typed
        /// factories.
        /// </summary>
        protected virtual FeatureActionSourceBaseCore CreateFeatureActionSourceBase()
        {
            return null;
        }

        protected virtual FeatureResourceMonitorBaseCore CreateFeatureResourceMonitorBase()
        {
            return null;
        }
    }
}
