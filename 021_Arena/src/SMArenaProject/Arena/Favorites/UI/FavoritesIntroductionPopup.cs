/*
 * Introduction popup built from a scene resource. Its result reports whether the player closed it
 * or chose to add a machine. InitializeComponents finds the scene nodes by id, and the constructor
 * already uses the two buttons, so the lookup must be complete before the constructor body runs.
 * After wiring the buttons, the constructor calls ShowText. ShowText is virtual, and by default it
 * posts the mobile text state to the text container.
 */
using Evtero.Scene.V3.Widgets;
using Evtero.Scene.V3;
using Evtero.Content;
using Evtero.Ext;
using ContentSystem.Scenes;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Arena.Favorites.UI
{
	[SceneResource("Popups/Favorites/sceneExplanatoryPopup@.object", ScreenConstructor.Phones | ScreenConstructor.Tablets | ScreenConstructor.Desktop, SceneVersion.V1)]
	public class FavoritesIntroductionPopup : PopupV3<FavoriteIntroductionResult>
	{
		public ControlNode _infoTxtContainer;
		public ButtonNode _letsGoBtn;
		public ButtonNode _closeBtn;
		public MultilineBitmapTextNode _infoTxt;
		
		public FavoritesIntroductionPopup(ContainerNode node, IHierarchicContentManager contentManager) : base (node, contentManager)
		{
			// Both buttons close the popup, and each passes a different result to DoClose.
			_closeBtn.Clicked += () => DoClose(FavoriteIntroductionResult.Closed);
			_letsGoBtn.Clicked += () => DoClose(FavoriteIntroductionResult.AddMachine);

			ShowText();
		}

		protected virtual void ShowText()
		{
			InfoTxtContainer_MobTxtShow();
		}
		
		public void InfoTxtContainer_MobTxtShow()
		{
			_infoTxtContainer.PostStateMachineEvent("MobTxtShow");
		}
		
		public void InfoTxtContainer_WebTxtShow()
		{
			_infoTxtContainer.PostStateMachineEvent("WebTxtShow");
		}
		
		public void LetsGoBtn_Up()
		{
			_letsGoBtn.PostStateMachineEvent("up");
		}
		
		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}

		protected override void InitializeComponents()
		{
			_infoTxtContainer = _sceneObject.FindById<ControlNode>("InfoTxtContainer");
			_letsGoBtn = _sceneObject.FindById<ButtonNode>("LetsGoBtn");
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			// InfoTxt is searched inside the container, so the container lookup has to come first.
			_infoTxt = _infoTxtContainer.FindById<MultilineBitmapTextNode>("InfoTxt");
			base.InitializeComponents();
		}
	}
}
