/*
 * Maps application loading steps to progress fractions and works out how long the progress
 * animation for each step should last. A step's duration comes from the progress gap to the next
 * step in ApplicationLoadingStepsOrder. The last two entries of that order get fixed times
 * instead.
 */
using System.Collections.Generic;
using Linq.Extras;

namespace BRITEVEX.Shared.ApplicationLoading
{
    public static class ApplicationLoadingSettings
    {
        /// <summary>
        /// Progress fraction reached at each step, from 0 to 1. The indexer throws
        /// KeyNotFoundException for any step missing here, and the last three steps all sit at 1.
        /// </summary>
        private static readonly Dictionary<ApplicationLoadingStep, float> LoadingStepPercents =
            new Dictionary<ApplicationLoadingStep, float>
            {
                { ApplicationLoadingStep.BootstrapperServicesInitialized, 0.093f },   //9.3% progress
                { ApplicationLoadingStep.BootstrapperViewsInitialized, 0.139f },   //13.9% progress
                { ApplicationLoadingStep.BootstrapperInitialized, 0.279f },   //27.9% progress
                { ApplicationLoadingStep.InitializeControllerCompleted, 0.478f },   //47.8% progress
                { ApplicationLoadingStep.LoginControllerCompleted, 0.627f },   //62.7% progress
                { ApplicationLoadingStep.UnlockFeaturesLoaderCompleted, 0.888f },   //88.8% progress
                { ApplicationLoadingStep.LoadControllerCompleted, 1 },   //100% progress
                { ApplicationLoadingStep.ArenaPanelInitialized, 1 },   //100% progress
                { ApplicationLoadingStep.ArenaControllerInitialized, 1 }   //100% progress
            };

        /// <summary>
        /// Progress covered per second of animation, so a gap of 0.0435 takes one second.
        /// </summary>
        private const float StepAnimationTimeFactor = 0.0435f;

        private const float LastStepAnimationTimeSec = 1.0f;
        private const float ControlLastStepAnimationTimeSec = 0.0f;

        /// <summary>
        /// Used only for duration lookups. Its last two entries are special-cased, so appending a
        /// step changes which steps count as last.
        /// </summary>
        private static readonly ApplicationLoadingStep[] ApplicationLoadingStepsOrder =
        {
            ApplicationLoadingStep.BootstrapperServicesInitialized,
            ApplicationLoadingStep.BootstrapperViewsInitialized,
            ApplicationLoadingStep.BootstrapperInitialized,
            ApplicationLoadingStep.InitializeControllerCompleted,
            ApplicationLoadingStep.LoginControllerCompleted,
            ApplicationLoadingStep.UnlockFeaturesLoaderCompleted,
            ApplicationLoadingStep.LoadControllerCompleted,
            ApplicationLoadingStep.ArenaPanelInitialized
        };

        public static float GetLoadingProgress(ApplicationLoadingStep step)
        {
            return LoadingStepPercents[step];
        }

        public static float GetStepAnimationTimeSec(ApplicationLoadingStep step)
        {
            if (IsLastStep(step))
                return LastStepAnimationTimeSec;

            if (IsControlLastStep(step))
                return ControlLastStepAnimationTimeSec;

            // Example: BootstrapperServicesInitialized (0.093) to BootstrapperViewsInitialized
            // (0.139) gives 0.046 / 0.0435, about 1.06 s. UnlockFeaturesLoaderCompleted (0.888) to
            // LoadControllerCompleted (1) gives about 2.57 s.
            var stepIndex = ApplicationLoadingStepsOrder.IndexOf(step);
            var nextStep = ApplicationLoadingStepsOrder[stepIndex + 1];
            
            return (LoadingStepPercents[nextStep] - LoadingStepPercents[step]) / StepAnimationTimeFactor;
        }

        /// <summary>
        /// True for the second-to-last entry in the order, LoadControllerCompleted, which gets the
        /// fixed one-second animation.
        /// </summary>
        public static bool IsLastStep(ApplicationLoadingStep step)
        {
            var stepIndex = ApplicationLoadingStepsOrder.IndexOf(step);
            return stepIndex == ApplicationLoadingStepsOrder.Length - 2;
        }

        /// <summary>
        /// True for the final entry, ArenaPanelInitialized, which has no next step and so animates
        /// in zero seconds.
        /// </summary>
        public static bool IsControlLastStep(ApplicationLoadingStep step)
        {
            var stepIndex = ApplicationLoadingStepsOrder.IndexOf(step);
            return stepIndex == ApplicationLoadingStepsOrder.Length - 1;
        }
    }
}
