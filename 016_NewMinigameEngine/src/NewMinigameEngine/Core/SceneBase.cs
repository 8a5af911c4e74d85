/*
 * Base for a scene wrapper whose subclass names the scene file through ScenePath. Build loads and
 * builds that scene through the provider, stores it in Scene, and then calls OnInitialize and Init
 * in that order. Dispose unloads the scene's content manager, so it expects Build to have set
 * Scene first.
 */
using Evtero.Scene;
using System;
using System.Threading;

namespace NewMinigameEngine.Core
{
	public abstract class SceneBase : IDisposable
	{
		protected abstract string ScenePath { get; }
		public SceneObject Scene { get; private set; }

		protected virtual void OnInitialize() { }
		protected virtual void Init() { }

		public void Build(ISceneProvider sceneProvider, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			Scene = sceneProvider.LoadAndBuildScene(ScenePath);

			// Cancellation is checked again after loading, so a cancel that arrives during the
			// load stops before either init hook runs.
			cancellationToken.ThrowIfCancellationRequested();

			OnInitialize();

			Init();
		}

		protected static SceneObject ById(SceneObject obj, Evtero.FastString id)
		{
			return Helpers.SceneExtensions.ById(obj, id);
		}

		protected static System.Collections.Generic.IEnumerable<T> AllById<T>(SceneObject obj, Evtero.FastString id) where T : SceneObject
		{
			return Helpers.SceneExtensions.AllById<T>(obj, id);
		}

		public virtual void Dispose()
		{
			Scene.ContentManager.UnLoad();
		}
	}
}
