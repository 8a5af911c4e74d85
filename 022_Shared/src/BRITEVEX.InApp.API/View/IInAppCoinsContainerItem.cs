/*
 * Contract for a scene-node view item that displays a coin amount.
 */
using ContentSystem.Scenes;
using Evtero.Scene.V3;

namespace BRITEVEX.InApp.API.View
{
    public interface IInAppCoinsContainerItem : IDisposableOwner
    {
        void SetCoinsAmount(double coinsAmount);

        AbstractNode View { get; }
    }
}
