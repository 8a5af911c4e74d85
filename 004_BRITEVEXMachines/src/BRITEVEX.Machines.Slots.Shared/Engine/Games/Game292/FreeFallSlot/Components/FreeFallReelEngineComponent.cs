/*
 * Makes the game's reel engine a FreeFallReelsEngine, built from the environment's icon and
 * animated-icon render objects, icon model, reel config and icon enumerator.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    public class FreeFallReelEngineComponent : ReelEngineComponent
    {
        public FreeFallReelEngineComponent(Evtero.Game game) : base(game) { }

        /// <summary>
        /// JosephineActionPlanBuilderComponent casts the reel engine to FreeFallReelsEngine, so the
        /// two components rely on each other.
        /// </summary>
        protected override ReelEngine CreateReelEngine(Game game)
        {
            var reelEngine = new FreeFallReelsEngine(game,
                GameEnvironment.IconRenderObject,
                GameEnvironment.AnimIconRenderObject,
                GameEnvironment.IconModel,
                GameEnvironment.ReelConfig,
                GameEnvironment.IconEnumerator);
            return reelEngine;
        }
    }
}
