/*
 * Installs the Game341 action plan builder and keeps spin responses in the form the reels expect.
 * After each request leaves the MakeRequest state, it picks the wild animation type from the
 * response's first super stack and rewrites the visible reels so wilds become per-reel icons. When
 * the Scatter state is entered, it flags free spins to begin, clears the scatter flag and resumes
 * the state machine. Both handlers are attached in OnStart and removed in OnStop.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    public class AmericanEagleActionPlanBuilderComponent : RegularWildActionPlanBuilderComponent
    {
        private readonly AmericanEagleWildComponent _americanEagleWildComponent;
        private readonly AmericanEagleReelAnimationComponent _americanEagleReelAnimationComponent;

        public AmericanEagleActionPlanBuilderComponent(AmericanEagleWildComponent americanEagleWildComponent,
            AmericanEagleReelAnimationComponent americanEagleReelAnimationComponent)
        {
            _americanEagleWildComponent = americanEagleWildComponent;
            _americanEagleReelAnimationComponent = americanEagleReelAnimationComponent;
        }

        protected override void OnInitialize()
        {
            // Replaces the builder in GameEnvironment using the engine, line and activator objects
            // already stored there, so those must be set before this runs. The wild and reel
            // animation components are passed in alongside them.
            GameEnvironment.ActionPlanBuilder = new AmericanEagleRegularWildActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                string.Empty,
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1),
                _americanEagleWildComponent,
                _americanEagleReelAnimationComponent
            );
        }

        protected override void OnStart()
        {
            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
            StateMachine.Scatter.ParamedEntered += ScatterOnParamedEntered;
        }

        private void ScatterOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // IsBegin is set and IsScatter cleared before Resume, so the state machine moves on
            // from Scatter with the response already updated.
            current.FreeSpins.IsBegin = true;
            current.IsScatter = false;
            StateMachine.Resume();
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
            StateMachine.Scatter.ParamedEntered -= ScatterOnParamedEntered;
        }

        private void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            // Only the first super stack decides: lead icon 2 gives Big, 9 gives BigGold, and
            // anything else or no super stacks gives Regular. ReplaceIcons then edits ViewReels in
            // place, so a 9 on reel 0 becomes 14 for everything that reads the response later.
            if (current.SuperStacks != null && current.SuperStacks.Length > 0)
            {
                switch (current.SuperStacks[0].leadIconId)
                {
                    case 2:
                        _americanEagleWildComponent.WildAnimationType = WildAnimationType.Big;
                        break;
                    case 9:
                        _americanEagleWildComponent.WildAnimationType = WildAnimationType.BigGold;
                        break;
                    default:
                        _americanEagleWildComponent.WildAnimationType = WildAnimationType.Regular;
                        break;
                }
            }
            else
            {
                _americanEagleWildComponent.WildAnimationType = WildAnimationType.Regular;
            }

            AmericanEagleHelpers.ReplaceIcons(current.ViewReels);
        }
    }
}
