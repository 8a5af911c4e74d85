/*
 * Adds and removes a scene component view; removal defaults to ComponentRemoveMode.Deinitialize.
 */
using Evtero.Components;

namespace SYDENOR.Common.UI.Controls
{
    public interface ISnapshotNode<in TScene> where TScene: GameComponent
    {
        void AddView(TScene scene);
        void RemoveView(TScene scene, ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize);
    }
}
