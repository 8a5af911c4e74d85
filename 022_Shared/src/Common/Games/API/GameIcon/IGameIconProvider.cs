/*
 * Supplies a sprite sheet icon per game model, either through a try-pattern or directly. It also
 * keeps a list of game ids that have animated lobby icons, and it is disposable.
 */
using System;
using System.Collections.Generic;
using Evtero.Sprite;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.GameIcon
{
    public interface IGameIconProvider: IDisposable
    {
        bool TryGet(GameModel gameModel, out SpriteFrameSheet icon);
        SpriteFrameSheet Get(GameModel gameModel);
        List<int> GetGameIdsWithAnimatedLobbyIcon();
        void TryAddGameWithAnimatedIcon(int animatedGameLobbyIcon);
    }
}
