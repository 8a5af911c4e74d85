/*
 * Builds the free-spin and scatter animations for this game and hands each spin's line win, its
 * multiplier and whether icon id 12 is on the last view reel to the bottom panel component. The
 * panel's count-up then plays alongside the base animation. When the free-spin count equals the
 * total, fireworks play around the base scatter animation instead. At spin start during non-gift
 * free spins, the panel's appear or restore step is put before the base start animation.
 */
using System;
using System.Linq;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    class BarBoomFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        /// <summary>
        /// Key into user_bet.specificGameParameters; its value goes through Convert.ToInt32 and is
        /// passed to the panel as the multiplier.
        /// </summary>
        private const string MultiplierKey = "multiplier";

        private readonly BarBoomFreeSpinsBottomPanelComponent _bottomPanel;
        private readonly BarBoomFireworksComponent _fireworksComponent;

        public BarBoomFreeSpinAnimationComponent(BarBoomFreeSpinsBottomPanelComponent bottomPanel, BarBoomFireworksComponent fireworksComponent)
        {
            _bottomPanel = bottomPanel;
            _fireworksComponent = fireworksComponent;
        }

        /// <summary>
        /// The base animation is built first, but it is thrown away when specificGameParameters is
        /// null; only the panel is then switched off.
        /// </summary>
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var anim = base.CreateFreeSpinAnimation(apb, response);
            var ore = response.AsOre();
            var spg = ore.user_bet.specificGameParameters;
            double win = response.WinLines.Sum(s => s.WinAmount);
            if (spg == null)
                return new FuncAction(() => _bottomPanel.DisableCustomBottomPanel(), true);

            // Sums below 0.00001 count as no win and replace the base animation with EmptyAction.
            // The panel step below still runs with that win, so a detonator step and the
            // multiplier can still play.
            anim = win > 0.00001f
                       ? (AbstractIntervalAction)
                         new SequenceAction(anim,
                                         RegularWildActionPlans.Line.EndBlink(GameEnvironment.LineRenderObject,
                                         GameEnvironment.GameConfig.FreeSpinConfig.BlinkDuration))
                       : new EmptyAction();

            // Each call adds the win to the panel's running total when the plan is built, so one
            // response must reach the panel only once.
            return _bottomPanel.AttachBottomPanelAnimation(anim, win, Convert.ToInt32(spg[MultiplierKey]), response.ViewReels.Last().Contains(12));
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Example: FreeSpins.Count 10 and TotalFreeSpins 10 take the fireworks path; 9 of 10
            // take the base scatter path.
            bool isFireworks = response.FreeSpins.Count == response.TotalFreeSpins;
            var scatterAnim = isFireworks ? CreateScatterFireworksAnimation(apb, response) : base.CreateScatterAnimation(apb, response);

            double win = response.WinLines.Sum(s => s.WinAmount);

            // The fireworks path skips the panel step, so that spin's win is not added to the
            // panel total.
            return isFireworks || response.AsOre().user_bet.specificGameParameters == null ? scatterAnim : _bottomPanel.AttachBottomPanelAnimation(scatterAnim, win, Convert.ToInt32(response.AsOre().user_bet.specificGameParameters[MultiplierKey]), response.ViewReels.Last().Contains(12));
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ISpinConfig spinConfig)
        {
            var anim = base.CreateStartSpinAnimation(apb, spinConfig);
            var response = StateMachine.MakeRequest.CurrentResponse;

            // Base game and gift free spins keep the unchanged base start animation.
            if (!GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsGiftFreeSpins)
                return anim;

            // && binds tighter than ||. This branch covers the first free spin, or a started game
            // response received while already in free spins.
            if (response.FreeSpins.IsBegin || response is StartGameResponseEx && GameEnvironment.SlotState.IsFreespins)
            {
                return _bottomPanel.AttachAppearPanelAnimation(anim);
            }

            return _bottomPanel.AttachRestorePanelAnimation(anim);
        }

        /// <summary>
        /// The first fireworks finish before the base scatter animation and the second fireworks
        /// start together.
        /// </summary>
        private AbstractIntervalAction CreateScatterFireworksAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SeriesAction(_fireworksComponent.BuildFirstFireworksAnimation(),
                new ParallelAction(
                    base.CreateScatterAnimation(apb, response),
                    _fireworksComponent.BuildSecondFireworksAnimation()));
        }
    }
}
