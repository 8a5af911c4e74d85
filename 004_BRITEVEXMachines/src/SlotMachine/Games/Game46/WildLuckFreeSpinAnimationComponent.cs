/*
 * Orders the free-spin win presentation for this game. When the banner component returns a pin
 * sequence, it plays first and is followed by a 500 pause. The win-line animation then runs
 * alongside the bottom panel animation.
 */
using System.Collections.Generic;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game46
{
    internal class WildLuckFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        private readonly WildLuckBannerAnimationComponent _bannerAnimationComponent;
        private readonly WildLuckFreespinBottomPanelComponent _bottomPanel;

        public WildLuckFreeSpinAnimationComponent(WildLuckBannerAnimationComponent bannerAnimationComponent,
            WildLuckFreespinBottomPanelComponent bottomPanel)
        {
            _bannerAnimationComponent = bannerAnimationComponent;
            _bottomPanel = bottomPanel;
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var animations = new List<AbstractIntervalAction>();
            // Null means the spin had no pin data, so no banner step and no pause are added.
            var bannerAnim = _bannerAnimationComponent.BuildBannerAnimaion(response);
            if (bannerAnim != null)
            {
                animations.Add(bannerAnim);
                animations.Add(new EmptyAction().WithDuration(500));
            }

            var fsLinesAnimation = apb.BuildFreeSpinsLineAnimation(response.WinLines, response.ViewReels,
                GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel);

            // Lazy, so the panel animation is built only when this step starts, after the pin
            // steps have already changed the panel's win and multiplier.
            var bottomPanelAnimation = new LazyAction(() => _bottomPanel.BuildBottomPanelAnimation(response));
            animations.Add(new ParallelAction(fsLinesAnimation, bottomPanelAnimation));
            return new SequenceAction(animations, true);
        }
    }
}
