/*
 * Installs the Crystal Spells action plan builder on the game environment during initialization.
 * Before that, it gathers three particle objects and eight progress-step objects from the scene
 * into a particle animator. While started, it passes the previous response to that animator each
 * time the respin state is entered with parameters, and it unsubscribes on stop.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    public class CrystalSpellsActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        /// <summary>
        /// These counts set the ids searched for: part_0 to part_2 and step_0 to step_7.
        /// </summary>
        private const int ParticlesCount = 3;
        private const int ProgressStepsCount = 8;
        private const string ParticleTemplate = "part_{0}";
        private const string ProgressStepTemplate = "step_{0}";
        private const string WinLineAnimationName = "anim0";
        private const string BangAnimationName = "anim1";
        private const int IconFallDelay = 200;
        private const int ReelFallDelay = 100;

        private CrystalSpellsParticleAnimator _particleAnimator;
        private FreeFallGameStateMachine<Networking.Model.SpinResponseEx> _ffsm;

        protected override void OnStart()
        {
            base.OnStart();
            _ffsm.Respin.ParamedEntered += RespinOnParamedEntered;
        }

        protected override void OnStop()
        {
            base.OnStop();
            _ffsm.Respin.ParamedEntered -= RespinOnParamedEntered;
        }

        private void RespinOnParamedEntered(Networking.Model.SpinResponseEx current, Networking.Model.SpinResponseEx previous)
        {
            // The animator is given the previous response, not the current one.
            _particleAnimator.SetResponse(previous);
        }

        protected override void OnInitialize()
        {
            // OnStart and OnStop subscribe through _ffsm, so they need this cast to succeed.
            _ffsm = StateMachine as FreeFallGameStateMachine<Networking.Model.SpinResponseEx>;
            _particleAnimator = CreateParticleAnimator();
            GameEnvironment.ActionPlanBuilder = new CrystalSpellsActionPlanBuilder(GameEnvironment.ReelEngine as BRITEVEX.Machines.Slots.FreeFallSlot.Engine.FreeFallReelsEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.AnimIconRenderObject,
                In.A.String(WinLineAnimationName),
                In.A.String(BangAnimationName),
                IconFallDelay,
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons,
                new ReelsEngine.BaseWildEnumerator(1),
                _particleAnimator);
        }

        private CrystalSpellsParticleAnimator CreateParticleAnimator()
        {
            Evtero.Scene.SceneObject[] particlesSceneObjects = new Evtero.Scene.SceneObject[ParticlesCount];
            for (int i = 0; i < ParticlesCount; i++)
            {
                // Each object is found by breadth-first search from the root scene using its
                // formatted id; for example, index 1 gives "part_1".
                particlesSceneObjects[i] = GameEnvironment.RootScene.BFSearch<Evtero.Scene.SceneObject>(In.A.String(string.Format(ParticleTemplate, i)));
            }

            Evtero.Scene.SceneObject[] progressSteps = new Evtero.Scene.SceneObject[ProgressStepsCount];
            for (int i = 0; i < ProgressStepsCount; i++)
            {
                progressSteps[i] = GameEnvironment.RootScene.BFSearch<Evtero.Scene.SceneObject>(In.A.String(string.Format(ProgressStepTemplate, i)));
            }

            // The last argument is the symbol size multiplied by 0.5 in each dimension.
            return new CrystalSpellsParticleAnimator(GameEnvironment.ReelEngine, particlesSceneObjects, progressSteps, GameEnvironment.ReelConfig.SymbolSize * new Vector2D(0.5f,0.5f));
        }
    }
}
