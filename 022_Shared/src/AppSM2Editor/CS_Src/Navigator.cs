/*
 * Game component that sets up the scene root. It creates its own component manager, adds a root
 * scene object to it and registers the manager with the game, then builds the splash from that
 * root.
 */
using Evtero;
using Evtero.Scene;
using System;

namespace BRITEVEX.Shared
{
    public class Navigator : DrawableGameComponent
    {
        private readonly ComponentManager _componentManager;
        private readonly SceneObject _rootScene;

        public Navigator(Game game, Func<SceneObject, ISplash> splashFactory)
            : base(game)
        {
            _componentManager = new ComponentManager(game);
            _rootScene = new SceneObject(game);
            _rootScene.Id = "Navigator.RootScene";
            _componentManager.Add(_rootScene);
            game.AddComponent(_componentManager);
            // Runs last, so the factory receives a root that is already attached to the registered
            // manager.
            Splash = splashFactory(Root);
        }

        public SceneObject Root { get { return _rootScene; } }

        public ComponentManager ComponentManager { get { return _componentManager; } }

        public ISplash Splash { get; private set; }
    }
}
