/*
 * Drives a small popup scene that closes with a GenericPopupResult. InitializeComponents looks up
 * named scene nodes into fields, and the constructor wires the close button. Chainable With…
 * methods then fill in texts, choose a one- or two-button layout and attach click handlers. Layout
 * changes are made by posting named events to a node's state machine, so each event string must
 * match one defined in the scene. A caller builds the popup, chains a button method and a title
 * method, and reads FirstButton or SecondButton from the result.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using ContentSystem.Scenes.Impl;
using Evtero.Components;
using Evtero.Content.Serialization;
using Evtero.Ext;
using Evtero.Renderers.Aspects;
using Evtero.Scene;
using Evtero.Scene.V3.Blending;
using Evtero.Scene.V3.CameraNodes;
using Evtero.Scene.V3.Constraints;
using Evtero.Scene.V3.Constraints.Impl;
using Evtero.Scene.V3.Effects.Blending;
using Evtero.Scene.V3.Monitoring;
using Evtero.Scene.V3.Monitoring.Impl;
using Evtero.Scene.V3.Observers;
using Evtero.Scene.V3.PointerTrackers;
using Evtero.Scene.V3.PointerTrackers.Impl;
using Evtero.Scene.V3.Primitives;
using Evtero.Scene.V3.RectangleShapes;
using Evtero.Scene.V3.Renderers;
using Evtero.Scene.V3.Sizers;
using Evtero.Scene.V3.Text.Editor;
using Evtero.Scene.V3.Text.Editor.Impl;

using XLog;

namespace BRITEVEX.CommonViews.Popups
{
	/// <summary>
	/// Binds the class to its scene file, so every ID looked up in InitializeComponents has to
	/// exist in that scene; SocialNetworkProblemPopup points at the same path.
	/// </summary>
	[SceneResource("Popups/sceneSmallGenericPopup@.object", ScreenConstructor.SharedCM, SceneVersion.v_1)]
	public class SmallGenericPopup : PopupV3<GenericPopupResult>
	{
		/// <summary>
		/// Every node field is filled by InitializeComponents and stays null until that runs; the
		/// With… methods dereference them without checks.
		/// </summary>
		public ButtonNode _closeBtn;
		public ControlNode _buttonContainer;
		public ControlNode _setTxt;
		public ControlNode _titleModes;
		public ButtonNode _centerButton;
		public ButtonNode _leftButton;
		public ButtonNode _rightButton;
		public BitmapTextNode _line1;
		public BitmapTextNode _line2;
		public BitmapTextNode _line3;
		public MultilineBitmapTextNode _line0;
		public MultilineBitmapTextNode _titleText;
		public ControlNode _centerButtonButtonColor;
		public ControlNode _leftButtonButtonColor;
		public ControlNode _rightButtonButtonColor;
		public BitmapTextNode _centerButtonBtnName;
		public BitmapTextNode _leftButtonBtnName;
		public BitmapTextNode _rightButtonBtnName;

		public SmallGenericPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
		{
			// _closeBtn is assigned only in InitializeComponents, so this call relies on that
			// override having run before the constructor body; otherwise a null node would be
			// handed to HandleCloseButton.
			HandleCloseButton(_closeBtn);
		}

		/// <summary>
		/// Uses the center button for the single-button layout and closes with FirstButton, the
		/// same result the left button gives in the two-button layout, so callers can treat
		/// FirstButton as the primary choice either way. Each call adds one more Clicked handler
		/// with +=, and none is removed.
		/// </summary>
		public SmallGenericPopup WithOneButton(string buttonName)
		{
			_centerButton.Clicked += () => DoClose(GenericPopupResult.FirstButton);

			_centerButtonBtnName.TextLineRenderer.Text = buttonName;
			// Only posts ShowOneButton; whether the left and right buttons disappear is decided by
			// the scene's state machine, not by this class.
			ButtonContainer_ShowOneButton();

			return this;
		}

		/// <summary>
		/// Left maps to FirstButton and right to SecondButton: with labels Cancel and Retry,
		/// pressing Cancel still yields FirstButton, so callers must switch on position, not on
		/// label.
		/// </summary>
		public SmallGenericPopup WithTwoButtons(string leftButtonName, string rightButtonName)
		{
			_leftButtonBtnName.TextLineRenderer.Text = leftButtonName;
			_leftButton.Clicked += () => DoClose(GenericPopupResult.FirstButton);

			_rightButtonBtnName.TextLineRenderer.Text = rightButtonName;
			_rightButton.Clicked += () => DoClose(GenericPopupResult.SecondButton);

			ButtonContainer_ShowTwoButtons();

			return this;
		}

		/// <summary>
		/// Pairs the ShowOneLine title mode with the Multiline body mode, while WithTwoLinesTitle
		/// pairs ShowTwoLines with Multiline2. Both write the body into _line0, so if both are
		/// called, the texts from the later call remain.
		/// </summary>
		public SmallGenericPopup WithOneLineTitle(string title, string text)
		{
			TitleModes_ShowOneLine();
			_titleText.TextBlockRenderer.Text = title;
			
			SetTxt_Multiline();
			_line0.TextBlockRenderer.Text = text;
			
			return this;
		}

		public SmallGenericPopup WithTwoLinesTitle(string title, string text)
		{
			TitleModes_ShowTwoLines();
			_titleText.TextBlockRenderer.Text = title;

			SetTxt_Multiline2();
			_line0.TextBlockRenderer.Text = text;

			return this;
		}

		public SmallGenericPopup WithoutCloseButton()
		{
			// Clears Active and Visible through a chained assignment; the handler attached by
			// HandleCloseButton is not removed, only these two flags change.
			_closeBtn.Active = _closeBtn.Visible = false;
			return this;
		}



		/// <summary>
		/// Each wrapper posts one named event to one node's state machine. The strings are passed
		/// as written and their casing differs between nodes (up and default, but ShowOneButton and
		/// Multiline), so copy them exactly.
		/// </summary>
		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.PostStateMachineEvent("noSoundHover");
		}
		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.PostStateMachineEvent("yesSoundHover");
		}
		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}

		public void ButtonContainer_ShowOneButton()
		{
			_buttonContainer.PostStateMachineEvent("ShowOneButton");
		}

		public void ButtonContainer_ShowTwoButtons()
		{
			_buttonContainer.PostStateMachineEvent("ShowTwoButtons");
		}

		public void CenterButton_NoSoundHover()
		{
			_centerButton.PostStateMachineEvent("noSoundHover");
		}
		public void CenterButton_YesSoundHover()
		{
			_centerButton.PostStateMachineEvent("yesSoundHover");
		}
		public void CenterButton_Up()
		{
			_centerButton.PostStateMachineEvent("up");
		}



		/// <summary>
		/// The colour events go to the ButtonColor child found under the center button, not to the
		/// button node itself; the left and right pairs below work the same way.
		/// </summary>
		public void CenterButtonButtonColor_Red()
		{
			_centerButtonButtonColor.PostStateMachineEvent("red");
		}

		public void CenterButtonButtonColor_Green()
		{
			_centerButtonButtonColor.PostStateMachineEvent("green");
		}

		public void LeftButton_NoSoundHover()
		{
			_leftButton.PostStateMachineEvent("noSoundHover");
		}
		public void LeftButton_YesSoundHover()
		{
			_leftButton.PostStateMachineEvent("yesSoundHover");
		}
		public void LeftButton_Up()
		{
			_leftButton.PostStateMachineEvent("up");
		}



		public void LeftButtonButtonColor_Red()
		{
			_leftButtonButtonColor.PostStateMachineEvent("red");
		}

		public void LeftButtonButtonColor_Green()
		{
			_leftButtonButtonColor.PostStateMachineEvent("green");
		}

		public void RightButton_NoSoundHover()
		{
			_rightButton.PostStateMachineEvent("noSoundHover");
		}
		public void RightButton_YesSoundHover()
		{
			_rightButton.PostStateMachineEvent("yesSoundHover");
		}
		public void RightButton_Up()
		{
			_rightButton.PostStateMachineEvent("up");
		}



		public void RightButtonButtonColor_Red()
		{
			_rightButtonButtonColor.PostStateMachineEvent("red");
		}

		public void RightButtonButtonColor_Green()
		{
			_rightButtonButtonColor.PostStateMachineEvent("green");
		}

		/// <summary>
		/// default, Multiline and Multiline2 are the body modes posted to SetTxt; WithOneLineTitle
		/// and WithTwoLinesTitle use the last two.
		/// </summary>
		public void SetTxt_Default()
		{
			_setTxt.PostStateMachineEvent("default");
		}

		public void SetTxt_Multiline()
		{
			_setTxt.PostStateMachineEvent("Multiline");
		}

		public void SetTxt_Multiline2()
		{
			_setTxt.PostStateMachineEvent("Multiline2");
		}

		public void TitleModes_ShowOneLine()
		{
			_titleModes.PostStateMachineEvent("ShowOneLine");
		}

		public void TitleModes_ShowTwoLines()
		{
			_titleModes.PostStateMachineEvent("ShowTwoLines");
		}

		protected override void InitializeComponents()
		{
			// Top-level nodes are found from _sceneObject first, then searched inside. ButtonColor
			// and BtnName exist under all three buttons, so scoping each FindById to its parent
			// button tells them apart. A child lookup moved above its parent's assignment would
			// search a null node.
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_buttonContainer = _sceneObject.FindById<ControlNode>("ButtonContainer");
			_setTxt = _sceneObject.FindById<ControlNode>("SetTxt");
			_titleModes = _sceneObject.FindById<ControlNode>("TitleModes");
			_centerButton = _buttonContainer.FindById<ButtonNode>("CenterButton");
			_leftButton = _buttonContainer.FindById<ButtonNode>("LeftButton");
			_rightButton = _buttonContainer.FindById<ButtonNode>("RightButton");
			_line1 = _setTxt.FindById<BitmapTextNode>("Line1");
			_line2 = _setTxt.FindById<BitmapTextNode>("Line2");
			_line3 = _setTxt.FindById<BitmapTextNode>("Line3");
			_line0 = _setTxt.FindById<MultilineBitmapTextNode>("Line0");
			_titleText = _titleModes.FindById<MultilineBitmapTextNode>("TitleText");
			_centerButtonButtonColor = _centerButton.FindById<ControlNode>("ButtonColor");
			_leftButtonButtonColor = _leftButton.FindById<ControlNode>("ButtonColor");
			_rightButtonButtonColor = _rightButton.FindById<ControlNode>("ButtonColor");
			_centerButtonBtnName = _centerButton.FindById<BitmapTextNode>("BtnName");
			_leftButtonBtnName = _leftButton.FindById<BitmapTextNode>("BtnName");
			_rightButtonBtnName = _rightButton.FindById<BitmapTextNode>("BtnName");

			// Runs after this class's lookups, so a subclass that overrides and calls down, as
			// SocialNetworkProblemPopup does, gets both its own and these fields filled.
			base.InitializeComponents();
		}
	}
}
