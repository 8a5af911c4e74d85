/*
 * Drives a progress bar in a preloader scene from percent values. The second constructor hosts a
 * bare scene in a new ContainerNode and passes no content manager. InitializeComponents finds the
 * node named progressBar through BfSearch before running the base setup.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.UI.Controls
{
    public class Preloader : PreloaderBase
    {
        private ProgressBarNode _progressBar;

        public Preloader(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        public Preloader(Game game, SceneObject scene)
            : this(Host(game, scene), null)
        {
        }

        private static ContainerNode Host(Game game, SceneObject scene)
        {
            var root = new ContainerNode(game);
            root.AddChild(scene);
            return root;
        }

        protected override void InitializeComponents()
        {
            _progressBar = _sceneObject.BfSearch<ProgressBarNode>("progressBar");
            base.InitializeComponents();
        }

        public override Size GetSize()
        {
            return BoundingRect.Size;
        }

        public override void Report(float value)
        {
            // Clamps to 0..100 and scales to 0..1. For example, 150 gives 1, -5 gives 0 and 42
            // gives 0.42. If no progressBar node was found, reports are ignored.
            if (_progressBar != null)
                _progressBar.Numeric.Value = (value < 0f ? 0f : value > 100f ? 100f : value) / 100f;
        }

        public override void Done()
        {
            // Done reports a full bar.
            Report(100f);
        }
    }
}
