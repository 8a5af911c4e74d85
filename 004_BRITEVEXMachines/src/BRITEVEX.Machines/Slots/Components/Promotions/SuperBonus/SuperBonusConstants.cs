/*
 * Scene object ids, a sound name, a text pattern and a delay for the super bonus panel, its
 * progress bar and its flying icons.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperBonus
{
    public static class SuperBonusConstants
    {
        public const string PanelId = "super_bonus";
        public const string PanelBonusIconId = "bonus_icon";
        public const string PanelShimmerId = "shimmer_progres_bg";
        public const string PanelSuperBonusIconId = "super_bonus_icon";
        /// <summary>
        /// CurrentProgressTextSceneObjectId and ProgressGoalTextSceneObjectId name two separate
        /// text objects. CurrentProgressTextPattern formats both values into one string.
        /// </summary>
        public const string CurrentProgressTextSceneObjectId = "current_progress";
        public const string ProgressGoalTextSceneObjectId = "progress_goal";
        public const string ProgressBarId = "progress";
        /// <summary>
        /// Takes current and goal values. For example, 3 and 10 give "3/10".
        /// </summary>
        public const string CurrentProgressTextPattern = "{0}/{1}";
        public const string FlyingIconsSceneObjectId = "flying_icons";
        public const string FlyingIconsSoundName = "flying_icon_sound";
        public const int PreIconsFlightDelay = 1000;
    }
}
