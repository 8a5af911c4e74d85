/*
 * Adapts a scene factory to the scene provider contract. It builds a node for a path and wraps it
 * as a scene object, and returns null when the factory returns no node.
 */
using System;
using Evtero.Scene;
using Evtero.Scene.V3;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public class SceneFactorySceneProvider : ISceneProvider
	{
		private readonly ISceneFactory _sceneFactory;

		public SceneFactorySceneProvider(ISceneFactory sceneFactory)
		{
			_sceneFactory = sceneFactory;
		}

		public SceneObject LoadAndBuildScene(string path)
		{
			var node = _sceneFactory.Create(path);
			return node != null ? NodeSceneObject.For(node) : null;
		}

		public void Dispose()
		{
			// The factory is disposed only if it implements IDisposable; otherwise Dispose does
			// nothing.
			var disposable = _sceneFactory as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}
}
