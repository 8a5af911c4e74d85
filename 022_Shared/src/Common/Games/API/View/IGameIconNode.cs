/*
 * Game icon node that exposes its view and render-state container and accepts view-model data.
 */
using Evtero.Scene.V3;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.View
{
    public interface IGameIconNode
    {
        IGameIconView View { get; }
        RenderStatesControlNode ViewContainer { get; }
        void SetData(GameIconViewModel data);
    }
}
