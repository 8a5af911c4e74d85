/*
 * Creates a snapshot item from a source scene node.
 */
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.Snapshot
{
    public interface ISnapshotItemFactory
    {
        ISnapshotItem CreateSnapshot(AbstractNode source);
    }
}
