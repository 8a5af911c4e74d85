/*
 * Extends the free-spin animations with bottom-panel win counting and a multiplier popup. Each
 * override builds the base animation first and then wraps it. The popup comes from
 * JadeEmpressFreeSpinFeatureComponent and the panel steps from
 * JadeEmpressFreeSpinBottomPanelComponent.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.ActionPlan;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.Layout;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    class JadeEmpressFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        private readonly JadeEmpressFreeSpinFeatureComponent _feature;
        private readonly JadeEmpressFreeSpinBottomPanelComponent _bottomPanel;

        public JadeEmpressFreeSpinAnimationComponent(JadeEmpressFreeSpinFeatureComponent feature,
            JadeEmpressFreeSpinBottomPanelComponent bottomPanel)
        {
            _feature = feature;
            _bottomPanel = bottomPanel;
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ISpinConfig spinConfig)
        {
            var startAnimation = base.CreateStartSpinAnimation(apb, spinConfig);
            if (!GameEnvironment.SlotState.IsRegularFreespins)
                return startAnimation;

            var response = StateMachine.MakeRequest.CurrentResponse;
            // The popup shows one more than the response value, so IncreasingFreeSpinMultiplier 2
            // displays X3. The panel is set to 3 only after the popup action ends.
            var multiplier = response.IncreasingFreeSpinMultiplier + 1;
            var animation = new ParallelAction(
                startAnimation,
                new SeriesAction(
                    _feature.CreateMultiplierAction(multiplier),
                    new FuncAction(() =>
                    {
                        _bottomPanel.BottomPanel.SetMultiplier(multiplier);
                    })));

            // The panel reset from AttachShortenedAnimation runs before the combined start and
            // popup animation, with FreeSpinsAmount shown as the total win.
            return _bottomPanel.AttachShortenedAnimation(animation, response.FreeSpinsAmount);
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var animation = base.CreateFreeSpinAnimation(apb, response);
            // The 0.00001 threshold treats near-zero floating win amounts as no win, leaving the
            // base animation unwrapped.
            if (response.WinAmount > 0.00001f)
            {
                animation = new SeriesAction(_bottomPanel.AttachBottomPanelAnimation(animation, response.WinAmount,
                    response.IncreasingFreeSpinMultiplier, response.FreeSpinsAmount));
            }

            return animation;
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var animation = base.CreateScatterAnimation(apb, response);
            // Panel counting is added only when the previous response listed free spins and this
            // spin has a win. When there is no previous response, the start-game response is
            // checked instead.
            if ((StateMachine.MakeRequest.PreviousResponse ?? StartGameResponse).FreeSpins.Count != 0 && response.WinAmount > 0.00001f)
            {
                animation = _bottomPanel.AttachBottomPanelAnimation(animation, response.WinAmount,
                    response.IncreasingFreeSpinMultiplier, response.FreeSpinsAmount);
            }
            return animation;
        }
    }
}
