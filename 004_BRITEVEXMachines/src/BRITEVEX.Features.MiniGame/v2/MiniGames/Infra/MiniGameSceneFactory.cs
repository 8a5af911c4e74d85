/*
 * Creates scenes through SceneFactory and records each one. On Dispose it cancels its token and
 * disposes every recorded scene not yet disposed. After that, creation errors yield null instead
 * of being rethrown.
 */
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using System.Collections.Generic;
using System.Threading;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.MiniGames.Infra
{
    internal class MiniGameSceneFactory : ISceneFactory, System.IDisposable
    {
        private readonly SceneFactory _sceneFactory;
        private readonly CancellationTokenSource _cancellationToken;
        private readonly List<AbstractNode> _createdScenes = new List<AbstractNode>();

        public MiniGameSceneFactory(SceneFactory sceneFactory)
        {
            _sceneFactory = sceneFactory;
            _cancellationToken = new CancellationTokenSource();
        }

        public AbstractNode Create(string path)
        {
            try
            {
                var result = _sceneFactory.CreateAndInitializeExt(path);
                _createdScenes.Add(result);
                return result;
            }
            catch (System.Exception ex)
            {
                // Before Dispose, a creation error propagates; after Dispose has cancelled, it is
                // swallowed and null returned.
                if (!_cancellationToken.IsCancellationRequested)
                {
                    throw ex;
                }

                return null;
            }
        }

        public void Dispose()
        {
            _cancellationToken.Cancel();
            foreach (var scene in _createdScenes)
            {
                if (scene.IsDisposed == false)
                {
                    // Breaks into an attached debugger whenever a recorded scene is still
                    // undisposed, then disposes it.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }

                    scene.Dispose();
                }
            }
        }
    }
}
