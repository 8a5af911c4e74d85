/*
 * Shows one payment settings row and forwards its button click to the bound PaymentSettingsModel.
 * InitializeComponents resolves the scene nodes. The constructor copies the EDIT label onto the
 * button name and wires the click. Each SetData call switches the row to its RemoveGamesBtn
 * layout, disables the default checkbox and sets the title from the model. The other public
 * methods each post one named event to one node's state machine, and the three properties read the
 * displayed text of fixed label nodes.
 */
using Autofac;
using ContentSystem;
using Evtero.Content;
using Evtero.MVC;
using SYDENOR.Common.UI.Controls.V3;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI.DialogWindow;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.Shared.Messaging;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Extensions;
using SYDENOR.Common.UI;
using SYDENOR.Common.Localization;
using SF.Localization;
using SYDENOR.Common.Renderers;

namespace BRITEVEX.Arena.Arena.Settings.View.ListItem
{
	/// <summary>
	/// Scene file for this row; the ids used in InitializeComponents and the posted event names
	/// must exist in it.
	/// </summary>
	[SceneResource("Popups/CommonPopups/sceneContainerTextFieldItem.object")]
	public class PaymentSettingsListItem : ScrollItemNode, IDataView<PaymentSettingsModel>
	{
		/// <summary>
		/// State machine node whose events (defaultCheckbox, inviteFriendBtn, RemoveGamesBtn)
		/// choose which control set the row shows.
		/// </summary>
		public ControlNode _typesOfButtons;
		public ControlNode _texts;
		public CheckBoxNode _checkBoxDefault;
		public BitmapTextNode _settingFieldTxt;
		public ButtonNode _inviteEmailBtn;
		public ButtonNode _inviteTextBtn;
		public ButtonNode _inviteWhatsappBtn;
		public ButtonNode _removeGamesInfoBtn;
		public BitmapTextNode _settingFieldTxt_Payment_settings;
		public BitmapTextNode _checkBoxDefaultBtnName;
		public BitmapTextNode _checkBoxDefaultBtnNameOff;
		public BitmapTextNode _inviteEmailBtnBtnName;
		public BitmapTextNode _inviteTextBtnBtnName;
		public BitmapTextNode _inviteWhatsappBtnBtnName;
		public BitmapTextNode _btnName;
		public ContainerNode _removeGamesInfoBtntexts;
		public BitmapTextNode _txt_EDIT;
		public BitmapTextNode _txt_INFO;

		/// <summary>
		/// _btnName and _txt_EDIT are assigned only in InitializeComponents, so they must be filled
		/// when the base constructor returns. The text is copied once, so a later change to
		/// txt_EDIT does not reach the button name.
		/// </summary>
		public PaymentSettingsListItem(AbstractNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
		{
			_btnName.TextLineRenderer.Text = TxtEDITText;
			_removeGamesInfoBtn.Clicked += OnButtonClicked;     
		}

		/// <summary>
		/// Replaced on every SetData; OnButtonClicked forwards to whichever model was stored last.
		/// </summary>
		private PaymentSettingsModel _model;

		private void OnButtonClicked()
		{
			_model.PaymentSettingsClicked();
		}

		/// <summary>
		/// The tag argument is ignored. The layout event is posted on every call, so a reused row
		/// returns to the RemoveGamesBtn layout whatever it showed before.
		/// </summary>
		public void SetData(PaymentSettingsModel model, int tag)
		{
			_model = model;
			TypesOfButtons_RemoveGamesBtn();
			// Set on every call whatever the model holds, so the checkbox cannot be enabled
			// through SetData.
			_checkBoxDefault.Disabled = true;                                                                      
			// The title goes into settingFieldTxt under typesOfButtons, not into the
			// settingFieldTxt_Payment_settings label under texts.
			_settingFieldTxt.TextLineRenderer.Text = model.Title;
		}

		/// <summary>
		/// SetData only ever posts RemoveGamesBtn; this layout and the invite layout are reachable
		/// only through direct calls.
		/// </summary>
		public void TypesOfButtons_DefaultCheckbox()
		{
			_typesOfButtons.PostStateMachineEvent("defaultCheckbox");
		}

		public void TypesOfButtons_InviteFriendBtn()
		{
			_typesOfButtons.PostStateMachineEvent("inviteFriendBtn");
		}

		public void TypesOfButtons_RemoveGamesBtn()
		{
			_typesOfButtons.PostStateMachineEvent("RemoveGamesBtn");
		}

		public void CheckBoxDefault_NoSoundHover()
		{
			_checkBoxDefault.PostStateMachineEvent("noSoundHover");
		}

		public void CheckBoxDefault_YesSoundHover()
		{
			_checkBoxDefault.PostStateMachineEvent("yesSoundHover");
		}

		public void CheckBoxDefault_Up()
		{
			_checkBoxDefault.PostStateMachineEvent("up");
		}

		public void InviteEmailBtn_NoSoundHover()
		{
			_inviteEmailBtn.PostStateMachineEvent("noSoundHover");
		}

		public void InviteEmailBtn_YesSoundHover()
		{
			_inviteEmailBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void InviteEmailBtn_Up()
		{
			_inviteEmailBtn.PostStateMachineEvent("up");
		}

		/// <summary>
		/// A disabled event is posted only for the three invite buttons; the checkbox and
		/// RemoveGamesInfoBtn have no such wrapper here.
		/// </summary>
		public void InviteEmailBtn_Disabled()
		{
			_inviteEmailBtn.PostStateMachineEvent("disabled");
		}

		public void InviteTextBtn_NoSoundHover()
		{
			_inviteTextBtn.PostStateMachineEvent("noSoundHover");
		}

		public void InviteTextBtn_YesSoundHover()
		{
			_inviteTextBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void InviteTextBtn_Up()
		{
			_inviteTextBtn.PostStateMachineEvent("up");
		}

		public void InviteTextBtn_Disabled()
		{
			_inviteTextBtn.PostStateMachineEvent("disabled");
		}

		public void InviteWhatsappBtn_NoSoundHover()
		{
			_inviteWhatsappBtn.PostStateMachineEvent("noSoundHover");
		}

		public void InviteWhatsappBtn_YesSoundHover()
		{
			_inviteWhatsappBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void InviteWhatsappBtn_Up()
		{
			_inviteWhatsappBtn.PostStateMachineEvent("up");
		}

		public void InviteWhatsappBtn_Disabled()
		{
			_inviteWhatsappBtn.PostStateMachineEvent("disabled");
		}

		public void RemoveGamesInfoBtn_NoSoundHover()
		{
			_removeGamesInfoBtn.PostStateMachineEvent("noSoundHover");
		}

		public void RemoveGamesInfoBtn_YesSoundHover()
		{
			_removeGamesInfoBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void RemoveGamesInfoBtn_Up()
		{
			_removeGamesInfoBtn.PostStateMachineEvent("up");
		}

		/// <summary>
		/// Two nodes share the id "texts", one at scene level and one inside RemoveGamesInfoBtn.
		/// Searching from the right parent keeps them apart, so the button must be resolved before
		/// its own "texts" container. The base call comes last, after every field is assigned.
		/// </summary>
		protected override void InitializeComponents()
		{
			_typesOfButtons = _sceneObject.FindById<ControlNode>("typesOfButtons");
			_texts = _sceneObject.FindById<ControlNode>("texts");
			_checkBoxDefault = _typesOfButtons.FindById<CheckBoxNode>("CheckBoxDefault");
			_settingFieldTxt = _typesOfButtons.FindById<BitmapTextNode>("settingFieldTxt");
			_inviteEmailBtn = _typesOfButtons.FindById<ButtonNode>("InviteEmailBtn");
			_inviteTextBtn = _typesOfButtons.FindById<ButtonNode>("InviteTextBtn");
			_inviteWhatsappBtn = _typesOfButtons.FindById<ButtonNode>("InviteWhatsappBtn");
			_removeGamesInfoBtn = _typesOfButtons.FindById<ButtonNode>("RemoveGamesInfoBtn");
			_settingFieldTxt_Payment_settings = _texts.FindById<BitmapTextNode>("settingFieldTxt_Payment_settings");
			_checkBoxDefaultBtnName = _checkBoxDefault.FindById<BitmapTextNode>("checkBoxDefaultBtnName");
			_checkBoxDefaultBtnNameOff = _checkBoxDefault.FindById<BitmapTextNode>("checkBoxDefaultBtnNameOff");
			_inviteEmailBtnBtnName = _inviteEmailBtn.FindById<BitmapTextNode>("inviteEmailBtnBtnName");
			_inviteTextBtnBtnName = _inviteTextBtn.FindById<BitmapTextNode>("inviteTextBtnBtnName");
			_inviteWhatsappBtnBtnName = _inviteWhatsappBtn.FindById<BitmapTextNode>("inviteWhatsappBtnBtnName");
			_btnName = _removeGamesInfoBtn.FindById<BitmapTextNode>("BtnName");
			_removeGamesInfoBtntexts = _removeGamesInfoBtn.FindById<ContainerNode>("texts");
			_txt_EDIT = _removeGamesInfoBtntexts.FindById<BitmapTextNode>("txt_EDIT");
			_txt_INFO = _removeGamesInfoBtntexts.FindById<BitmapTextNode>("txt_INFO");
			base.InitializeComponents();
		}

		/// <summary>
		/// Returns the text as the node displays it, via TextHelpers.GetVisualText; the constructor
		/// reads this before any SetData.
		/// </summary>
		public string TxtEDITText
		{
			get { return TextHelpers.GetVisualText(_txt_EDIT); }
		}

		public string TxtINFOText
		{
			get { return TextHelpers.GetVisualText(_txt_INFO); }
		}

		public string SettingFieldTxtPaymentSettingsText
		{
			get { return TextHelpers.GetVisualText(_settingFieldTxt_Payment_settings); }
		}
	}
}
