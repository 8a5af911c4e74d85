/*
 * Disposable icon source: TryGet returns a bool and a sprite sheet through an out parameter, while
 * Get fetches one asynchronously with an optional cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Graphics;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Icons
{
    public interface IGameIconProvider : IDisposable
    {
        bool TryGet(GameModel gameModel, out SpriteFrameSheet icon);
        Task<SpriteFrameSheet> Get(GameModel gameModel, CancellationToken cancellationToken = default(CancellationToken));
    }
}
