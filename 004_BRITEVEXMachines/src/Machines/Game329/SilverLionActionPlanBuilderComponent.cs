/*
 * On initialization, creates the big video scene object and wraps it, together with the root
 * scene's "multip_container" and "back_low_icons" nodes, in a `SilverLionBigVideoActivator`. It
 * then installs a `SilverLionActionPlanBuilder` as the environment's action plan builder. The
 * state machine's `MakeRequest` is passed so the builder can read the current spin response when
 * it builds plans.
 */
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Info;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionActionPlanBuilderComponent: ActionPlanBuilderComponent
    {
        /// <summary>
        /// Exposed with a private setter so other code can reach the video object that this
        /// component creates.
        /// </summary>
        public SilverLionBigVideoSceneObject BigVideo { get; private set; }

        protected override void OnInitialize ()
        {
            // Sized from the engine's symbol size and the slot size, the same symbol size the
            // activator uses for its reel offsets.
            BigVideo = new SilverLionBigVideoSceneObject (GameEnvironment.RootScene, ResourceManager,
                GameEnvironment.ReelEngine.InternalConfig.SymbolSize, GameEnvironment.ReelConfig.SlotSize);

            var bigVideoActivator = new SilverLionBigVideoActivator(BigVideo,
                GameEnvironment.RootScene.FindById<SceneObject>("multip_container"),
                GameEnvironment.RootScene.FindById<SceneObject>("back_low_icons"),
                GameEnvironment.ReelEngine.InternalConfig.SymbolSize);
            
            GameEnvironment.ActionPlanBuilder = new SilverLionActionPlanBuilder
            (
                    GameEnvironment.ReelEngine,
                    GameEnvironment.LineModel,
                    GameEnvironment.LineRenderObject,
                    string.Empty,
                    GameEnvironment.AnticipatorActivator,
                    GameEnvironment.WildActivator,
                    GameEnvironment.FeatureActivator,
                    Params.WildIcons,
                    Params.ScatterIcons,
                    new BaseWildEnumerator (1),
                    bigVideoActivator,
                    Params,
                    GameEnvironment.IconModel,
                    StateMachine.MakeRequest
            );
        }
    }
}
