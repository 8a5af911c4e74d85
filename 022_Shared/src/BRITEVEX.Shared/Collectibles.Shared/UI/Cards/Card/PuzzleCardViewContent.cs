/*
 * Binds the named nodes of a small puzzle card scene and exposes wrapper methods that drive those
 * nodes by posting named state-machine events. InitializeComponents resolves every node by id down
 * the hierarchy. It starts at CardContainer, then finds CardState beneath it, then the children of
 * CardState, and then the nodes inside SmallCardContainerPuzzle, CardPanel and duplicate. The
 * wrappers and the two icon container properties use these fields, so InitializeComponents must
 * run before them. Each wrapper posts one fixed event string, and the scene's state machine
 * decides what that event shows.
 */
using Evtero.Content;
using SYDENOR.Common.UI;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Shared.Collectibles.UI.Card
{
	/// <summary>
	/// The attribute names the scene resource this control is built from, together with its content
	/// source and scene version.
	/// </summary>
	[SceneResource("Collectibles/SmallPuzzleCard/sceneSimpleSmallPuzzleCard.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.Ver1)]
	public class PuzzleCardViewContent : UIControlV3
	{
		/// <summary>
		/// Public node fields are assigned in InitializeComponents. Some scene ids differ in case
		/// from the field names, such as backgroundPuzzle, point and duplicate.
		/// </summary>
		public ControlNode _cardContainer;
		public ControlNode _cardState;
		public ControlNode _blueRaysPuzzle;
		public ControlNode _smallCardContainerPuzzle;
		public ControlNode _backgroundPuzzle;
		public SpriteNode _point;
		public ButtonNode _cardIconBtn;
		public ControlNode _cardPanel;
		public ControlNode _newBadge;
		public ControlNode _duplicate;
		public ControlNode _bingoBadge;
		public ContainerNode _iconContainer;
		public ContainerNode _iconContainerDisabled;
		public ButtonNode _btnAsk;
		public ButtonNode _getItBtn;
		/// <summary>
		/// Holds the inner node with id "duplicate" found inside the outer node of the same id, and
		/// it is the parent of the SendNumber text.
		/// </summary>
		public ContainerNode _duplicateduplicate;
		public BitmapTextNode _sendNumber;

		/// <summary>
		/// PuzzleCardView adds its normal web image as a child of this container.
		/// </summary>
		public ContainerNode IconContainer
		{
			get
			{
				return _iconContainer;
			}
		}
		/// <summary>
		/// PuzzleCardView adds its disabled web image as a child of this container.
		/// </summary>
		public ContainerNode IconContainerDisabled
		{
			get
			{
				return _iconContainerDisabled;
			}
		}
		
		public PuzzleCardViewContent(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{

		}
		
		/// <summary>
		/// Turns a flag into one of two events on the background node: true posts ShowBackground
		/// and false posts HideBackground.
		/// </summary>
		public void ShowBackground(bool value)
		{
			if (value)
				BackgroundPuzzle_ShowBackground();
				else
				BackgroundPuzzle_HideBackground();
		}

		/// <summary>
		/// The card container takes the lowercase events "up", "down", "shadow" and "hover".
		/// </summary>
		public void CardContainer_Up()
		{
			_cardContainer.PostStateMachineEvent("up");
		}

		public void CardContainer_Down()
		{
			_cardContainer.PostStateMachineEvent("down");
		}

		public void CardContainer_Shadow()
		{
			_cardContainer.PostStateMachineEvent("shadow");
		}

		public void CardContainer_Hover()
		{
			_cardContainer.PostStateMachineEvent("hover");
		}

		/// <summary>
		/// The card state node switches between a static small card and a cycling animation.
		/// </summary>
		public void CardState_ShowSmallCardStatic()
		{
			_cardState.PostStateMachineEvent("ShowSmallCardStatic");
		}

		public void CardState_ShowSmallCardCycleAnimation()
		{
			_cardState.PostStateMachineEvent("ShowSmallCardCycleAnimation");
		}

		public void BlueRaysPuzzle_Default()
		{
			_blueRaysPuzzle.PostStateMachineEvent("Default");
		}

		public void BlueRaysPuzzle_ShowAce()
		{
			_blueRaysPuzzle.PostStateMachineEvent("ShowAce");
		}

		/// <summary>
		/// Posts ShowIcon or ShowIconDis on the icon container node. PuzzleCardView does not use
		/// these and instead sets the image nodes' Hidden flags.
		/// </summary>
		public void SmallCardContainerPuzzle_ShowIcon()
		{
			_smallCardContainerPuzzle.PostStateMachineEvent("ShowIcon");
		}

		public void SmallCardContainerPuzzle_ShowIconDis()
		{
			_smallCardContainerPuzzle.PostStateMachineEvent("ShowIconDis");
		}

		public void BackgroundPuzzle_HideBackground()
		{
			_backgroundPuzzle.PostStateMachineEvent("HideBackground");
		}

		public void BackgroundPuzzle_ShowBackground()
		{
			_backgroundPuzzle.PostStateMachineEvent("ShowBackground");
		}

		/// <summary>
		/// The icon button hover comes in two forms, with or without sound, and "up" returns it to
		/// rest.
		/// </summary>
		public void CardIconBtn_NoSoundHover()
		{
			_cardIconBtn.PostStateMachineEvent("noSoundHover");
		}

		public void CardIconBtn_YesSoundHover()
		{
			_cardIconBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void CardIconBtn_Up()
		{
			_cardIconBtn.PostStateMachineEvent("up");
		}

		/// <summary>
		/// The card panel has three events: hide the panel, show the ask panel, or show the get-it
		/// panel.
		/// </summary>
		public void CardPanel_HidePanel()
		{
			_cardPanel.PostStateMachineEvent("HidePanel");
		}

		public void CardPanel_ShowAskPanel()
		{
			_cardPanel.PostStateMachineEvent("ShowAskPanel");
		}

		public void CardPanel_ShowGetItPanel()
		{
			_cardPanel.PostStateMachineEvent("ShowGetItPanel");
		}

		/// <summary>
		/// Each panel button takes "up" or "disabled".
		/// </summary>
		public void BtnAsk_Up()
		{
			_btnAsk.PostStateMachineEvent("up");
		}

		public void BtnAsk_Disabled()
		{
			_btnAsk.PostStateMachineEvent("disabled");
		}

		public void GetItBtn_Up()
		{
			_getItBtn.PostStateMachineEvent("up");
		}

		public void GetItBtn_Disabled()
		{
			_getItBtn.PostStateMachineEvent("disabled");
		}

		/// <summary>
		/// The new badge events are the ones PuzzleCardView uses for available cards.
		/// </summary>
		public void NewBadge_HideNewBadge()
		{
			_newBadge.PostStateMachineEvent("hideNewBadge");
		}

		public void NewBadge_ShowNewBadge()
		{
			_newBadge.PostStateMachineEvent("showNewBadge");
		}

		public void Duplicate_HideDuplicate()
		{
			_duplicate.PostStateMachineEvent("hideDuplicate");
		}

		public void Duplicate_ShowDuplicate()
		{
			_duplicate.PostStateMachineEvent("showDuplicate");
		}

		public void BingoBadge_Hide()
		{
			_bingoBadge.PostStateMachineEvent("hide");
		}

		public void BingoBadge_Show()
		{
			_bingoBadge.PostStateMachineEvent("show");
		}

		/// <summary>
		/// The order matters because each FindById searches inside a node found earlier. The base
		/// initializer is called only after every field is set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_cardContainer = _sceneObject.FindById<ControlNode>("CardContainer");
			_cardState = _cardContainer.FindById<ControlNode>("CardState");
			_blueRaysPuzzle = _cardState.FindById<ControlNode>("BlueRaysPuzzle");
			_smallCardContainerPuzzle = _cardState.FindById<ControlNode>("SmallCardContainerPuzzle");
			_backgroundPuzzle = _cardState.FindById<ControlNode>("backgroundPuzzle");
			_point = _cardState.FindById<SpriteNode>("point");
			_cardIconBtn = _cardState.FindById<ButtonNode>("CardIconBtn");
			_cardPanel = _cardState.FindById<ControlNode>("CardPanel");
			_newBadge = _cardState.FindById<ControlNode>("NewBadge");
			_duplicate = _cardState.FindById<ControlNode>("duplicate");
			_bingoBadge = _cardState.FindById<ControlNode>("BingoBadge");
			_iconContainer = _smallCardContainerPuzzle.FindById<ContainerNode>("IconContainer");
			_iconContainerDisabled = _smallCardContainerPuzzle.FindById<ContainerNode>("IconContainerDisabled");
			_btnAsk = _cardPanel.FindById<ButtonNode>("BtnAsk");
			_getItBtn = _cardPanel.FindById<ButtonNode>("GetItBtn");
			// The search starts inside _duplicate, which has the same id "duplicate", so it looks
			// from the outer node inward.
			_duplicateduplicate = _duplicate.FindById<ContainerNode>("duplicate");
			_sendNumber = _duplicateduplicate.FindById<BitmapTextNode>("SendNumber");
			base.InitializeComponents();
		}
	}
}
