using Evtero;
using Evtero.Content;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.UI.Controls
{
    /// <summary>
    /// A machine's loading screen (its "loading/scene.object"): the preloader strategy reports load progress in
    /// percent, shown on the scene's "progressBar" when it has one; Done fills it.
    /// </summary>
    public class Preloader : PreloaderBase
    {
        private ProgressBarNode _progressBar;

        public Preloader(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        // An older-generation loading scene, hosted in a container of its own.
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
            if (_progressBar != null)
                _progressBar.Numeric.Value = (value < 0f ? 0f : value > 100f ? 100f : value) / 100f;
        }

        public override void Done()
        {
            Report(100f);
        }
    }
}
