/*
 * Popup where the user picks a jackpot cheat type with a button, types a numeric value, and closes
 * with a JackpotCheatPopupResult. InitializeComponents finds the scene nodes by id. The
 * constructor body reads those fields to build the button-to-label map, set the localized texts
 * and wire the clicks, so the fields must already be filled. Picking a type copies that button's
 * label into the type text. Sending packs the type text and the parsed value together with a
 * validity flag.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Renderers;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Controllers.JackpotCheat
{
	[SceneResource("Popups/sceneJackpotCheat@.object")]
	public class JackpotCheatPopup : PopupV3<JackpotCheatPopupResult>
	{
		/// <summary>
		/// Maps each type button to its own label node, so a click can copy the label shown on that
		/// button.
		/// </summary>
		private readonly IReadOnlyDictionary<ButtonNode, BitmapTextNode> _textsDependence;

		public ButtonNode _closeBtn;

		public ButtonNode _sendCheatBtn;

		public TtfTextEditNode _searchTxt;

		public BitmapTextNode _typeTxt;

		public ButtonNode _stopOnWheelBtn;

		public ButtonNode _winJackpotlBtn;

		public ControlNode _buttonColor;

		public BitmapTextNode _sendCheatBtnBtnName;

		public BitmapTextNode _stopOnWheelBtnBtnName;

		public BitmapTextNode _winJackpotlBtnBtnName;

		private string CheatType => _typeTxt.TextLineRenderer.Text;

		/// <summary>
		/// Parses the value box; empty or non-numeric text yields -1, which also serves as the
		/// invalid marker. For example, "25" gives 25 and "abc" gives -1, and a typed -1 is
		/// rejected as well.
		/// </summary>
		private int CheatValue
		{
			get
			{
				int result;
				if (!int.TryParse(_searchTxt.TextLineRenderer.Text, out result))
				{
					return -1;
				}
				return result;
			}
		}

		public JackpotCheatPopup(ContainerNode node, IHierarchicContentManager contentManager)
			: base(node, contentManager)
		{
			// Built here rather than at the declaration, because field initializers run before the
			// node fields are filled in.
			_textsDependence = new Dictionary<ButtonNode, BitmapTextNode>
			{
				{ _stopOnWheelBtn, _stopOnWheelBtnBtnName },
				{ _winJackpotlBtn, _winJackpotlBtnBtnName }
			};
			InitializeTexts();
			SubscribeOnButtons();
		}

		private void InitializeTexts()
		{
			_winJackpotlBtnBtnName.TextLineRenderer.Text = AppResources.JackpotCheat_WinJackpot;
			_stopOnWheelBtnBtnName.TextLineRenderer.Text = AppResources.JackpotCheat_StopOnWheel;
			_sendCheatBtnBtnName.TextLineRenderer.Text = AppResources.JackpotCheat_CheatPopup_SendCheatBtnText;
			_searchTxt.TextLineRenderer.Text = AppResources.JackpotCheat_CheatPopup_DefaultCheatValue;
			_typeTxt.TextLineRenderer.Text = AppResources.JackpotCheat_WinJackpot;
		}

		private void SubscribeOnButtons()
		{
			HandleCloseButton(_closeBtn);
			_sendCheatBtn.Clicked += SendCheatBtnClicked;
			_stopOnWheelBtn.Clicked += delegate
			{
				CheatTypeClicked(_stopOnWheelBtn);
			};
			_winJackpotlBtn.Clicked += delegate
			{
				CheatTypeClicked(_winJackpotlBtn);
			};
		}

		private void CheatTypeClicked(ButtonNode sender)
		{
			// The indexer throws if the sender has no entry, so every type button wired above must
			// be in the map.
			_typeTxt.TextLineRenderer.Text = _textsDependence[sender].TextLineRenderer.Text;
		}

		private void SendCheatBtnClicked()
		{
			// Closes with the current texts even when validation fails; the flag, not the model,
			// tells the caller whether to use the cheat.
			DoClose(new JackpotCheatPopupResult(new JackpotCheatModel(CheatType, CheatValue), ValidateUIValues()));
		}

		private bool ValidateUIValues()
		{
			// Both texts must be non-empty and the value must parse; "10" with a chosen type
			// passes, while "" or "x" fails.
			if (!string.IsNullOrEmpty(_searchTxt.TextLineRenderer.Text) && !string.IsNullOrEmpty(_typeTxt.TextLineRenderer.Text))
			{
				return CheatValue != -1;
			}
			return false;
		}

		/// <summary>
		/// Sends a named event to the close button's state machine; the name is a plain string,
		/// checked only at run time.
		/// </summary>
		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void SendCheatBtn_NoSoundHover()
		{
			_sendCheatBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void SendCheatBtn_YesSoundHover()
		{
			_sendCheatBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void SendCheatBtn_Up()
		{
			_sendCheatBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		/// <summary>
		/// Drives the colour node found inside the send button, not the button itself.
		/// </summary>
		public void ButtonColor_Red()
		{
			_buttonColor.StateMachine.SendEvent(new ParamEvent<string>("red"));
		}

		public void ButtonColor_Green()
		{
			_buttonColor.StateMachine.SendEvent(new ParamEvent<string>("green"));
		}

		public void StopOnWheelBtn_NoSoundHover()
		{
			_stopOnWheelBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void StopOnWheelBtn_YesSoundHover()
		{
			_stopOnWheelBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void StopOnWheelBtn_Up()
		{
			_stopOnWheelBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void WinJackpotlBtn_NoSoundHover()
		{
			_winJackpotlBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void WinJackpotlBtn_YesSoundHover()
		{
			_winJackpotlBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void WinJackpotlBtn_Up()
		{
			_winJackpotlBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		protected override void InitializeComponents()
		{
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_sendCheatBtn = _sceneObject.FindById<ButtonNode>("SendCheatBtn");
			_searchTxt = _sceneObject.FindById<TtfTextEditNode>("SearchTxt");
			_typeTxt = _sceneObject.FindById<BitmapTextNode>("TypeTxt");
			_stopOnWheelBtn = _sceneObject.FindById<ButtonNode>("StopOnWheelBtn");
			_winJackpotlBtn = _sceneObject.FindById<ButtonNode>("WinJackpotlBtn");
			// These lookups search inside each button rather than the whole scene, because all
			// three labels share the id "BtnName".
			_buttonColor = _sendCheatBtn.FindById<ControlNode>("ButtonColor");
			_sendCheatBtnBtnName = _sendCheatBtn.FindById<BitmapTextNode>("BtnName");
			_stopOnWheelBtnBtnName = _stopOnWheelBtn.FindById<BitmapTextNode>("BtnName");
			_winJackpotlBtnBtnName = _winJackpotlBtn.FindById<BitmapTextNode>("BtnName");
			base.InitializeComponents();
		}
	}
}
