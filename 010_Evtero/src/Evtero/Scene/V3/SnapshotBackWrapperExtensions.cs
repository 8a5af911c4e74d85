namespace Evtero.Scene.V3
{
    public static class SnapshotBackWrapperExtensions
    {
        /// <summary>Puts the view's content behind a snapshot node, for views to be shown over it (see SnapshotBackWrapperNode).</summary>
        public static SnapshotBackWrapperNode WrapWithSnapshotBack(this ContainerNode view)
        {
            return new SnapshotBackWrapperNode(view.Game, view);
        }
    }
}
