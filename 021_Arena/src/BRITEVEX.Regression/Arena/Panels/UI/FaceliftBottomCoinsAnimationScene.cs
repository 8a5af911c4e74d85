/*
 * Declares a coin animation scene control through its scene resource attributes; it resolves no
 * nodes of its own and adds no behaviour beyond UIControlV3.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.UI
{
	[SceneResource("Coins/BottomCoins/sceneBottomBarCoinsFacelift.object", ScreenConstructor.FullScreenWithUIController, SceneVersion.v1_4_36_2)]
	[MultiSceneResource(SceneVersion.v1_4_36_2, "Coins/BottomCoins/sceneBottomBarCoinsFacelift.object", "Coins/BottomCoins/sceneBottomBarSlotoclubCoin.object")]
	public class FaceliftBottomCoinsAnimationScene : UIControlV3
	{
		/// <summary>
		/// See <see cref="UIControlV3"/> for base members description.
		/// </summary>
		#region Base
		public FaceliftBottomCoinsAnimationScene(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
		}

		/// <summary>
		/// Only forwards to the base, since this scene has no named nodes to look up.
		/// </summary>
		protected override void InitializeComponents()
		{
			base.InitializeComponents();
		}
		#endregion
	}
}
