/*
 * Creates snapshot items for the game given at construction; each call builds a new SnapshotItem
 * around the source view.
 */
using Evtero;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.Snapshot
{
    public class SnapshotItemFactory : ISnapshotItemFactory
    {
        private readonly Game _game;

        public SnapshotItemFactory(Game game)
        {
            _game = game;
        }

        public ISnapshotItem CreateSnapshot(AbstractNode source)
        {
            return new SnapshotItem(source, _game);
        }
    }
}
