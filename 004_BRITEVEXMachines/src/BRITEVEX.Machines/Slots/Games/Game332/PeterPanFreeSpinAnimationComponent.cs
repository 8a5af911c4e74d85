/*
 * Extends the free-spin animations for two free-spin modes: London Sky, identified by minigame id
 * 1, and Mermaid, identified by the listed free-spin mode ids. At the start of a London Sky spin
 * it plays a popup showing the next multiplier and updates the bottom panel. Winning free spins
 * and scatter wins are wrapped with the bottom panel's multiplier sequence. Mermaid wins with a
 * multiplier above 1 are wrapped with the Mermaid feature's multiplier action. Every free-spin
 * animation ends by stopping the free-spin win sound.
 */
namespace BRITEVEX.Machines.Slots.Games.Game332
{

    using System.Linq;

    using Games.Game332.FreeSpinBottomPanel;

    using Machines.Networking.Model;

    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.Actions;

    using Slots.Components.Animations;
    using ReelsEngine.BaseGame;
    using ReelsEngine.BaseGame.Config;

    internal class PeterPanFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        private const string PlayState = "play";
        private const string DefaultState = "default";

        private readonly PeterPanFreeSpinBottomPanelComponent _bottomPanel;
        private readonly PeterPanFreeSpinMermaidFeatureComponent _mermaidFeatureComponent;

        /// <summary>
        /// Popup and sound are looked up once in OnInitialize; CreateMultiplierAction relies on
        /// both being set.
        /// </summary>
        private SceneObject _multiplierPopup;
        private BaseSoundSceneObject _multiplierSound;

        public PeterPanFreeSpinAnimationComponent(PeterPanFreeSpinBottomPanelComponent bottomPanel, PeterPanFreeSpinMermaidFeatureComponent mermaidFeatureComponent)
        {
            _bottomPanel = bottomPanel;
            _mermaidFeatureComponent = mermaidFeatureComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _multiplierPopup = GameEnvironment.RootScene.BFSearch<SceneObject>(new FastString("fs_popup"));

            // Takes the first sound object of the matching type under the multiplier sound node;
            // First throws if there is none.
            _multiplierSound = GameEnvironment.Sounds.BFSearch<SceneObject>("multiplier").FindByType<BaseSoundSceneObject>().First();
        }

        private bool IsLondonSkyFreeSpins(SpinResponseEx response)
        {
            // A null response counts as neither London Sky nor Mermaid, so callers can pass a
            // missing response safely.
            return response != null && response.MinigameId == 1; //London sky minigame id
        }

        private bool IsMermaidFreeSpins(SpinResponseEx response)
        {
            return response != null && PeterPanConstants.MermaidFreeSpinsIds.Contains(response.FreeSpinModeId);
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ISpinConfig spinConfig)
        {
            var baseStart = base.CreateStartSpinAnimation(apb, spinConfig);

            // Outside regular free spins, and for non London Sky responses, the base start
            // animation is returned unchanged.
            if (!GameEnvironment.SlotState.IsRegularFreespins) return baseStart;

            //we know that current response is freespin response for start/next
            var spinResponse = StateMachine.MakeRequest.CurrentResponse;

            if (!IsLondonSkyFreeSpins(spinResponse)) return baseStart;

            // The response carries the multiplier of the current spin, so the popup shows the next
            // one. Example: 2 in the response gives a popup and panel value of 3.
            var multiplier = spinResponse.IncreasingFreeSpinMultiplier + 1; //next multiplier in sequence
            var multiplierAction = new ParallelAction(
                baseStart,
                new SeriesAction(
                    CreateMultiplierAction(multiplier),
                    new FuncAction(() =>
                        {
                            // The panel multiplier is updated only after the popup finishes, while
                            // the base start animation runs alongside. The whole sequence is
                            // preceded by the shortened panel reset.
                            _bottomPanel.BottomPanel.SetMultiplier(multiplier);
                        })));

            return _bottomPanel.AttachShortenedAnimation(multiplierAction, spinResponse.FreeSpinsAmount);
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var regularFs = base.CreateFreeSpinAnimation(apb, response);

            // Wins below 0.01 skip both multiplier presentations and get only the base animation
            // plus the sound stop.
            if (response.WinAmount >= 0.01)
            {
                if (IsLondonSkyFreeSpins(response))
                {
                    regularFs = _bottomPanel.AttachBottomPanelAnimation(
                        regularFs,
                        response.WinAmount,
                        response.IncreasingFreeSpinMultiplier,
                        response.FreeSpinsAmount);
                }
                else if (IsMermaidFreeSpins(response) && response.FreeSpinsMultiplier > 1)
                {
                    regularFs = _mermaidFeatureComponent.AttachMultiplierAction(regularFs, response.FreeSpinsMultiplier, response.WinAmount);
                }
            }

            return new SeriesAction(
                regularFs,
                ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(GameEnvironment.FreeSpinSoundModel.GetWinSound())
            );
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var regularScatter = base.CreateScatterAnimation(apb, response);

            if (IsLondonSkyFreeSpins(response))
            {
                // Falls back to the start game response when there is no previous spin response.
                var previousSpin = StateMachine.MakeRequest.PreviousResponse ?? StartGameResponse;

                // The panel sequence is added only if the previous response had free spins and
                // this scatter produced a win above a tiny tolerance.
                if(previousSpin.FreeSpins.Count !=0 && response.WinAmount > 0.00001f)
                {
                    regularScatter = _bottomPanel.AttachBottomPanelAnimation(regularScatter, response.WinAmount, response.IncreasingFreeSpinMultiplier, response.FreeSpinsAmount);
                }
            }

            return regularScatter; //do nothing for other minigames
        }

        /// <summary>
        /// Writes the multiplier into the popup text, starts the sound and plays the popup. It then
        /// waits the popup's play duration, read when the action is built, before resetting the
        /// popup and stopping the sound.
        /// </summary>
        public AbstractIntervalAction CreateMultiplierAction(int multiplier)
        {
            return new SeriesAction(
                new FuncAction(() =>
                    {
                        _multiplierPopup.BFSearch<TextSceneObject>("popup_mult_text").Text = string.Format("X{0}", multiplier);
                        _multiplierSound.Play();
                        _multiplierPopup.PostStateMachineEvent(PlayState);
                    }),
                new EmptyAction().WithDuration(_multiplierPopup.FindStateDuration(PlayState)),
                new FuncAction(() =>
                    {
                        _multiplierPopup.PostStateMachineEvent(DefaultState);
                        _multiplierSound.Stop();
                    }));
        }
    }
}
