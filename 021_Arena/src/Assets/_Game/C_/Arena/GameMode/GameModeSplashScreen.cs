/*
 * Loading screen for game mode, built from the "loading/scene.object" resource. It meets the
 * preloader base and splash view contracts, but its progress, report, done and download-button
 * calls do nothing. Its size comes from its own bounding rectangle. SetCoordinates places the root
 * node only when that node has no size yet.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.Screen;
using BRITEVEX.Arena.Splash;
using BRITEVEX.Machines.UI.Controls;

namespace BRITEVEX.Arena.GameMode
{
    [SceneResource("loading/scene.object", ScreenConstructor.Normal)]
    public class GameModeSplashScreen : PreloaderBase, ISplashScreenView
    {
        private readonly AbstractNode _preloaderNode;
        private readonly ScreenManager _screenManager;
        
        public GameModeSplashScreen(ContainerNode rootNode, IHierarchicContentManager contentManager, ScreenManager screenManager)
            : base(rootNode, contentManager)
        {
            _preloaderNode = rootNode;
            _screenManager = screenManager;
        }

        public AbstractNode Node => this;
        public event Action CancelButtonClicked;

        public AbstractNode AsNode
        {
            get { return this; }
        }
        public void UpdateProgress(double progressValue) { }
        public void ShowCancelDownloadButton() { }
        public void ShowRemainingDownloadSizeText(int megabytes) { }
        public void HideCancelDownloadButton() { }
        public void HideRemainingDownloadSizeText() { }
        public override Size GetSize()
        {
            return BoundingRect.Size();
        }
        public override void Report(float value) { }
        public override void Done() { }
        /// <summary>
        /// When the root node's bounding rectangle is 0 by 0, the origin becomes the full
        /// projection size and the position its center. For example, a 1280x720 projection gives
        /// origin (1280, 720) and position (640, 360). Returns this so the call can be chained.
        /// </summary>
        public GameModeSplashScreen SetCoordinates()
        {
            if (_preloaderNode.BoundingRect.Height == 0 && _preloaderNode.BoundingRect.Width == 0)
            {
                float screenWidth = _screenManager.Projection.Width;
                float screenHeight = _screenManager.Projection.Height;
                _preloaderNode.TransformModel.Origin = new Vector2D(screenWidth, screenHeight);
                _preloaderNode.TransformModel.Position = new Vector2D(screenWidth / 2, screenHeight / 2);
            }
            return this;
        }
    }
}
