/*
 * Combines several child detectors into one result, requiring either all of them or any one of
 * them to pass, and forwards initialization to every child. Children are evaluated in array order
 * with short-circuiting, so later detectors may not run for a given response.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    /// <summary>
    /// When detection mode set as AllReturnTrue, FeatureDetectors will executed in 
    /// enqueued sequence. On first occurance of false, execution will stopped.
    /// When mode set as AnyReturnsTrue vice versa FeatureDetectors will executed in 
    /// enqueued sequence. On first occurance of true, execution will stopped.
    /// </summary>
    public class CompositeFeatureDetector : FeatureDetectorBase
    {
        protected readonly FeatureDetectorBase[] FeatureDetectors;
        protected ConditionMode DetectorMode;

        public CompositeFeatureDetector(FeatureDetectorBase[] featureDetectors, ConditionMode detectorMode = ConditionMode.AllReturnTrue)
        {
            // Rejecting an empty array matters: with no children, the all-mode loop would return
            // true and the any-mode loop false without checking anything.
            if (featureDetectors == null || featureDetectors.Length == 0)
            {
                throw new ArgumentException("Parameter 'featureDetectors' can't be null or empty.");
            }

            FeatureDetectors = featureDetectors;
            DetectorMode = detectorMode;
        }

        /// <summary>
        /// Convenience overload for exactly two children, which run first then second.
        /// </summary>
        public CompositeFeatureDetector(FeatureDetectorBase firstDetector, FeatureDetectorBase secondDetector,
            ConditionMode detectorMode = ConditionMode.AllReturnTrue)
            : this(new[] { firstDetector, secondDetector }, detectorMode)
        {
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // Any mode other than the two handled values leaves this false.
            bool result = false;

            if(DetectorMode == ConditionMode.AllReturnTrue)
            {
                result = DetectIfAllReturnTrue(featureContext);
            }
            else if (DetectorMode == ConditionMode.AnyReturnsTrue)
            {
                result = DetectIfAnyReturnsTrue(featureContext);
            }

            return result;
        }

        protected bool DetectIfAllReturnTrue(IResponseFeatureContext featureContext)
        {
            bool conditionResult = true;

            // The loop condition stops at the first false. With children returning true, false,
            // true, the third child never runs and the result is false.
            for (int i = 0; i < FeatureDetectors.Length && conditionResult; i++)
            {
                conditionResult = FeatureDetectors[i].Detect(featureContext);
            }

            return conditionResult;
        }

        protected bool DetectIfAnyReturnsTrue(IResponseFeatureContext featureContext)
        {
            bool conditionResult = false;

            // Stops at the first true. With children returning false, true, false, the result is
            // true after two calls.
            for (int i = 0; i < FeatureDetectors.Length && !conditionResult; i++)
            {
                conditionResult = FeatureDetectors[i].Detect(featureContext);
            }

            return conditionResult;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            // Every child is initialized regardless of mode, unlike detection, which may skip some
            // children.
            for (int i = 0; i < FeatureDetectors.Length; i++)
            {
                FeatureDetectors[i].Initialize(featureInitializeContext);
            }
        }
    }
}
