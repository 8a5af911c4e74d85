/*
 * Builds the regular loading splash by instantiating the scene registered for
 * ArenaRegularLoadingScreen and wrapping it in a RegularSplashScreen view with no content manager.
 */
using ContentSystem.Scenes;
using SceneFactory = ContentSystem.Scenes.SceneFactory;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Login.UI;

namespace BRITEVEX.Arena.Splash
{
	public class ApplicationRegularSplashScreen : SplashScreen
	{
		public ApplicationRegularSplashScreen(ContainerNode root, SceneFactory sceneFactory)
			: base(root, sceneFactory)
		{
		}

		protected override void CreateSplashScreen()
		{
			var sceneObject = SceneFactory.CreateAndInitialize<ContainerNode>(ResourceMetadataUtils
				.GetResourceMetadata<SceneResourceAttribute>(typeof(ArenaRegularLoadingScreen)).Path);
			Screen = new RegularSplashScreen(sceneObject, null);

			// The draw order of -1 is set before SplashScreen.Show adds the node under the root.
			Screen.AsNode.DrawOrder = -1;
		}
	}
}
