/*
 * On initialization, stores a DragonLoreActionPlanBuilder in GameEnvironment.ActionPlanBuilder.
 * The builder is made from the environment's reel engine, line and icon render objects, activators
 * and the icon lists in Params. The engine is cast with as, so a reel engine that is not a
 * FreeFallReelsEngine is passed as null.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

namespace BRITEVEX.Machines.Slots.Games.Game325
{
    public class DragonLoreActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new DragonLoreActionPlanBuilder(GameEnvironment.ReelEngine as FreeFallReelsEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.AnimIconRenderObject, "anim0", "anim1",
                200.0f, GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons,
                Params.ScatterIcons, new ReelsEngine.BaseWildEnumerator(1), Params.DoubleIcons);
        }
    }
}
