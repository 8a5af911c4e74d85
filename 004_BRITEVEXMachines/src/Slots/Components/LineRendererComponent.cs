/*
 * Creates the scene object that draws paylines and ties its texture to the component lifecycle.
 * Initialization adds a LinesSceneObject under the lines_holder node and publishes it on the game
 * environment. Start builds and assigns the line texture, and stop unloads it again.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class LineRendererComponent : SlotComponentBase
    {
        private readonly Game _game;
        private LinesSceneObject _lso;

        public LineRendererComponent(Game game)
        {
            _game = game;
        }

        public override void Load(IResourceBuilder resourceBuilder)
        {
            resourceBuilder.Build<Texture2D>("line.png");
        }

        protected override void OnInitialize()
        {
            SceneObject rootScene = GameEnvironment.RootScene;

            _lso = new LinesSceneObject(_game);
            // The holder is found by breadth-first search through the whole root scene.
            SceneObject toExtractLines = rootScene.BFSearch<SceneObject>("lines_holder");
            toExtractLines.AddChild(_lso);

            GameEnvironment.LineRenderObject = _lso;
        }

        protected override void OnStart()
        {
            // The texture is built again on every start because OnStop unloads it, so a stop and
            // start cycle reloads it before assignment.
            ResourceManager.Build<Texture2D>("line.png");
            Texture2D tex = ResourceManager.Get<Texture2D>("line.png");
            _lso.Texture = tex;
        }

        protected override void OnStop()
        {
            ResourceManager.Unload<Texture2D>("line.png", true);
        }
    }
}
