/*
 * Works out the free-spin mode of each spin response and installs DogShowActionPlanBuilder as the
 * environment's action plan builder. It passes itself to the builder so that the builder and the
 * popups can read ScatterType. OnStart and OnStop attach and detach the handler that runs when the
 * request state exits, and each exit recomputes ScatterType from the current response.
 */
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowActionPlanBuilderComponent : AnticipatorIconBlinkActionPlanBuilderComponent
    {
        /// <summary>
        /// Holds WildReelScatter, RandomWildScatter, -1, or whatever other value FreeSpinModeId
        /// carries.
        /// </summary>
        public int ScatterType;
        private readonly DogShowRandomWildComponent _dogShowRandomWildComponent;
        private readonly DogShowWildReelComponent _dogShowWildReelComponent;

        public DogShowActionPlanBuilderComponent(DogShowRandomWildComponent dogShowRandomWildComponent, DogShowWildReelComponent dogShowWildReelComponent)
        {
            _dogShowRandomWildComponent = dogShowRandomWildComponent;
            _dogShowWildReelComponent = dogShowWildReelComponent;
        }

        protected override void OnStart()
        {
            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
        }

        /// <summary>
        /// If the mode is RandomWildScatter but the response has neither the RandomWilds flag nor
        /// wild info, the result is -1. In any other mode, having both the flag and the info forces
        /// RandomWildScatter.
        /// </summary>
        private void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            ScatterType = current.FreeSpinModeId;

            if (ScatterType == DogShowConstants.RandomWildScatter)
            {
                if (!current.RandomWilds && current.WildIconInfo == null)
                {
                    ScatterType = -1;
                    return;
                }
            }
            else
            {
                if (current.RandomWilds && current.WildIconInfo != null)
                {
                    ScatterType = DogShowConstants.RandomWildScatter;
                }
            }
        }

        protected override void OnInitialize()
        {
            // Passes an empty animation name. The builder uses that name both for line animations
            // and for finding icon actions.
            GameEnvironment.ActionPlanBuilder = new DogShowActionPlanBuilder(
                GameEnvironment.ReelEngine, 
                GameEnvironment.LineModel, 
                GameEnvironment.LineRenderObject, 
                string.Empty, 
                GameEnvironment.AnticipatorActivator, 
                GameEnvironment.WildActivator, 
                GameEnvironment.FeatureActivator, 
                Params.WildIcons, 
                Params.ScatterIcons, 
                new BaseWildEnumerator(BaseWildMode.ThreePlus), 
                IconIndex, 
                _dogShowRandomWildComponent, 
                _dogShowWildReelComponent, 
                this);
        }
    }
}
