/*
 * During initialization, builds a FreeFallActionPlanBuilder and stores it on the environment. It
 * passes the reel engine cast to FreeFallReelsEngine, the line model, the line and animated-icon
 * render objects, the names "anim0" and "anim1", the value 200, the three activators, the wild and
 * scatter icons, and a new wild enumerator.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

namespace BRITEVEX.Machines.Slots.Games.Game292
{
    public class JosephineActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // The as-cast gives null unless the reel engine is a FreeFallReelsEngine, such as the
            // one FreeFallReelEngineComponent creates.
            GameEnvironment.ActionPlanBuilder = new FreeFallActionPlanBuilder(GameEnvironment.ReelEngine as FreeFallReelsEngine,
                                                                              GameEnvironment.LineModel,
                                                                              GameEnvironment.LineRenderObject,
                                                                              GameEnvironment.AnimIconRenderObject,
                                                                              "anim0", "anim1", 200,
                                                                              GameEnvironment.AnticipatorActivator,
                                                                              GameEnvironment.WildActivator,
                                                                              GameEnvironment.FeatureActivator,
                                                                              Params.WildIcons,
                                                                              Params.ScatterIcons,
                                                                              new ReelsEngine.BaseWildEnumerator(1));
        }
    }
}
