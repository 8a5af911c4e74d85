/*
 * String keys naming tutorial flows, for APIs such as ProcessTutorialParams that take the tutorial
 * type as a string. They compare by value, so renaming a constant is harmless but changing its
 * string is not.
 */
namespace BRITEVEX.Tutorial.Api
{
    public static class TutorialType
    {
        /// <summary>
        /// OnBoardingDirectToMachine is not among the registration-reminder blockers, unlike the
        /// other three onboarding keys.
        /// </summary>
        public const string OnBoardingDirectToMachine = "OnBoardingDirectToMachine";
        public const string OnBoarding = "OnBoarding";
        public const string OnBoardingProgress = "OnBoardingProgress";
        public const string OnBoardingLevelUp = "OnBoardingLevelUp";

        public const string ChallengesIntroLobby = "ChallengesIntroLobby";
        public const string ChallengesIntroMachine = "ChallengesIntroMachine";
        public const string ChallengesIntroMachineTooltip = "ChallengesIntroMachineTooltip";
        public const string ChallengesIntroMachineTooltipClaim = "ChallengesIntroMachineTooltipClaim";

        public const string ChallengesStepCompleted = "ChallengesStepCompleted";
        public const string ChallengesAllStepsCompleted = "ChallengesAllStepsCompleted";

        public const string ClansLobby = "ClansLobby";
        public const string SlotoCardsCrafting = "SlotoCardsCrafting";

        /// <summary>
        /// UnlockFeature is the only non-onboarding key that blocks registration reminders.
        /// </summary>
        public const string UnlockFeature = "UnlockFeature";

        public const string HeroesIntroVideo = "HeroesIntroVideo";
        public const string HeroesGallery = "HeroesGallery";

        /// <summary>
        /// The name and the value differ here; code matching this tutorial sees the string
        /// HiddenObject.
        /// </summary>
        public const string HiddenObjectMiniGame = "HiddenObject";

        public const string StampCardsFreeStamps = "StampCardsFreeStamps";

        // A list of special tutorials that will preempt the registration reminders
        public static readonly string[] BlockingTutorialsOfRegistrationReminders =
        {
            OnBoarding,
            OnBoardingProgress,
            OnBoardingLevelUp,
            UnlockFeature,
        };
    }
}
