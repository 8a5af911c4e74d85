/*
 * Finds the super bonus panel nodes in a scene by name and exposes them, along with show, hide and
 * progress display. Callers should check AreResourcesValid before use, because any lookup can
 * leave a field null.
 */
using System.Linq;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperBonus
{
    internal class SuperBonusPromotionView
    {
        private readonly ControlNode _panel;
        private readonly MultilineBitmapTextNode _currentProgressTextSceneObject;
        private readonly MultilineBitmapTextNode _progressGoalTextSceneObject;

        public readonly ProgressBarNode ProgressBar;
        public readonly ControlNode PanelBonusIcon;
        public readonly ControlNode PanelShimmer;
        public readonly ControlNode PanelSuperBonusIcon;
        public readonly ContainerNode FlyingIconsContainer;
        public readonly AbstractNode FlyingIconsSoundHolder;
        public readonly SoundNode FlyingIconsSound;

        public readonly ControlNode[] FlyingIcons;

        /// <summary>
        /// FlyingIcons and FlyingIconsSoundHolder are not part of this check.
        /// </summary>
        public bool AreResourcesValid => _panel != null && PanelBonusIcon != null && PanelShimmer != null && PanelSuperBonusIcon != null && _currentProgressTextSceneObject != null && _progressGoalTextSceneObject != null && ProgressBar != null && FlyingIconsSound != null && FlyingIconsContainer != null;

        public SuperBonusPromotionView(ContainerNode scene)
        {
            _panel = scene.BfSearch<ControlNode>("super_bonus");
            PanelBonusIcon = scene.BfSearch<ControlNode>("bonus_icon");
            PanelShimmer = scene.BfSearch<ControlNode>("shimmer_progres_bg");
            PanelSuperBonusIcon = scene.BfSearch<ControlNode>("super_bonus_icon");
            _currentProgressTextSceneObject = scene.BfSearch<MultilineBitmapTextNode>("current_progress");
            _progressGoalTextSceneObject = scene.BfSearch<MultilineBitmapTextNode>("progress_goal");
            ProgressBar = scene.BfSearch<ProgressBarNode>("progress");

            FlyingIconsContainer = scene.BfSearch<ContainerNode>("flying_icons");
            // Children matching item_{0} are collected starting from index 0. A missing container
            // leaves FlyingIcons null.
            FlyingIcons = FlyingIconsContainer?.GetAllChildByPattern<ControlNode>("item_{0}", 0).ToArray();
            FlyingIconsSoundHolder = FlyingIconsContainer?.BfSearch("flying_icon_sound");
            // First throws if the holder has no SoundNode, while a missing holder gives null.
            FlyingIconsSound = FlyingIconsSoundHolder?.FindByType<SoundNode>().First();
        }

        public void Show()
        {
            // Show and Hide post "show" and "default" without checking the panel's current state.
            _panel.PostStateMachineEvent("show");
        }

        public void Hide()
        {
            _panel.PostStateMachineEvent("default");
        }

        /// <summary>
        /// The bar range is 0 to maxValue. With 3 and 10, the current text reads 3/10 and the goal
        /// text reads 10.
        /// </summary>
        public void SetProgress(float value, float maxValue)
        {
            ProgressBar.Numeric.SetValues(0, value, maxValue);
            _currentProgressTextSceneObject.ChangeText($"{value}/{maxValue}");
            _progressGoalTextSceneObject.ChangeText(maxValue);
        }
    }
}
