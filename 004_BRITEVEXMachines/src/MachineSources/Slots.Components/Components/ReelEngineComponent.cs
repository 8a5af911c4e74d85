/*
 * Creates the reel engine at initialization through an overridable factory and stores it in the
 * game environment. It then initializes and configures the engine, in that order. The
 * environment's render objects, icon model, config and enumerator must already be set when this
 * runs.
 */
using Evtero;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    public class ReelEngineComponent : SlotComponentBase
    {
        private readonly Game _game;

        public Game Game
        {
            get { return _game; }
        }


        public ReelEngineComponent(Game game)
        {
            _game = game;
        }


        protected virtual ReelEngine CreateReelEngine(Game game)
        {
            return new ReelEngine(game, GameEnvironment.IconRenderObject, GameEnvironment.AnimIconRenderObject, GameEnvironment.IconModel,
                GameEnvironment.ReelConfig, GameEnvironment.IconEnumerator);
        }


        protected override void OnInitialize()
        {
            GameEnvironment.ReelEngine = CreateReelEngine(_game);
            GameEnvironment.ReelEngine.Initialize();
            GameEnvironment.ReelEngine.Configure();
        }
    }
}
