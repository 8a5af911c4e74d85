/*
 * Builds a splash-loading preloader from a scene resource and places a welcome-bonus loading
 * indicator into the scene's preloader placeholder. Callers chain WithBackground to add a centered
 * background node and WithText to set the indicator's caption. Report and Done are empty, so load
 * progress doesn't move anything on this screen.
 */
using ContentSystem.Scenes;

using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Extensions;
using Evtero.Scene.V3.Widgets;

using SYDENOR.Common.UI;
using SYDENOR.Common.View;

using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Machines.UI.Controls;

namespace BRITEVEX.Machines.Controllers
{
	[SceneResource(SceneFolder.Login + "DynamicSplash/sceneLoading@.object", ScreenConstructor.Hardware,
			SceneVersion.Max)]
	public class DynamicSplashScreenPreloader : PreloaderBase
	{
		protected ControlNode _preloader_placeholder;
		private readonly WelcomeBonusLoadingIndicator _loadingIndicator;

		public DynamicSplashScreenPreloader(
				 ContainerNode rootNode,
				 IHierarchicContentManager contentManager,
				 UIFactory uiFactory
		 )
				: base(rootNode, contentManager)
		{
			_loadingIndicator = uiFactory.CreateAndInitialize<WelcomeBonusLoadingIndicator>();
			// The placeholder is only set in InitializeComponents, so this line needs the base
			// constructor to have run that method already.
			_preloader_placeholder.AddChild(_loadingIndicator);
		}

		protected override void InitializeComponents()
		{
			_preloader_placeholder = _sceneObject.FindById<ControlNode>("preloader_placeholder");

			base.InitializeComponents();
		}

		public override void Done() { }

		public override Size GetSize()
		{
			return BoundingRect.Size;
		}

		public override void Report(float value)
		{
		}

		public DynamicSplashScreenPreloader WithBackground(AbstractNode background)
		{
			// Putting the origin at the background's center and the position at the root's center
			// centers it. For example, a 400x300 background in a 1000x800 root gets origin
			// (200,150) at position (500,400).
			var backgroundHalfWidth = background.BoundingRect.Width / 2;
			var backgroundHalfHeight = background.BoundingRect.Height / 2;
			var rootHalfWidth = _sceneObject.BoundingRect.Width / 2;
			var rootHalfHeight = _sceneObject.BoundingRect.Height / 2;

			background.TransformModel.Origin = new Vector2D(backgroundHalfWidth, backgroundHalfHeight);
			background.TransformModel.Position = new Vector2D(rootHalfWidth, rootHalfHeight);

			_sceneObject?.AddChild(background);
			return this;
		}

		public DynamicSplashScreenPreloader WithText(string text)
		{
			// The method returns the preloader itself, so it can be chained after WithBackground.
			_loadingIndicator.SetText(text);

			return this;
		}
	}
}
