/*
 * Extension that wraps a container's current children in a SnapshotBackWrapperNode inserted into
 * that container.
 */
namespace Evtero.Scene.V3
{
    public static class SnapshotBackWrapperExtensions
    {
        public static SnapshotBackWrapperNode WrapWithSnapshotBack(this ContainerNode view)
        {
            return new SnapshotBackWrapperNode(view.Game, view);
        }
    }
}
