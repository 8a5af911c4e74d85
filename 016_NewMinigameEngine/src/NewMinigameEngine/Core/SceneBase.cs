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

			cancellationToken.ThrowIfCancellationRequested();

			OnInitialize();

			Init();
		}

		public virtual void Dispose()
		{
			Scene.ContentManager.UnLoad();
		}
	}
}
