using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Graphics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameModel = BRITEVEX.Games.API.Model.GameModel;

namespace BRITEVEX.Shared.Icons
{
    public interface IGameIconProvider : IDisposable
    {
        bool TryGet(GameModel gameModel, out SpriteFrameSheet icon);
        Task<SpriteFrameSheet> Get(GameModel gameModel, CancellationToken cancellationToken = default(CancellationToken));
    }
}
