/*
 * Creates a root ControlNode, registers it with the game as a component and exposes it as Root.
 * Disposing removes that root with Recursive mode and disposes the splash screen controller, if
 * one is set.
 */
namespace BRITEVEX.CommonViews.Items
{
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using Contracts;

    public class Navigator : AbstractNode
    {
        private readonly ControlNode _rootScene;

        public Navigator(Game game) : base(game)
        {
            _rootScene = new ControlNode(Game)
            {
                Id = "Navigator.RootScene"
            };

            game.AddComponent(_rootScene);
        }

        public ControlNode Root => _rootScene;
        /// <summary>
        /// Assigned from outside and only read during disposal.
        /// </summary>
        public ISplashScreenController ApplicationSplashScreenController { get;  set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Game.RemoveComponent(_rootScene, ComponentRemoveMode.Recursive);
                ApplicationSplashScreenController.DisposeIfNotNull();
            }

            base.Dispose(disposing);
        }
    }
}
