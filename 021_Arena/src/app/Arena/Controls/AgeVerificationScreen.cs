/*
 * Drives the age entry popup scene and exposes the typed age and button clicks to the controller.
 * The controller switches between the validate, exit and try-again states by calling the Show
 * methods. Each of those sets button or timer texts and posts a named event to the content node's
 * state machine. Visible strings are copied from variant text nodes under the "texts" containers,
 * and a numeric soft keyboard is hidden automatically as the age is typed.
 */
using System;
using System.Globalization;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Input;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using ContentScenes = ContentSystem.Scenes;

namespace BRITEVEX.Arena
{
	[SceneResource("Login/AgeVerification/sceneAgeVerification@.object", ScreenConstructor.MachineProvider, ContentScenes.SceneVersion.V2)]
	public class AgeVerificationScreen : PopupV3<Unit>
	{
		/// <summary>
		/// Both events start with empty handlers, so they can be raised without a null check.
		/// </summary>
		public event Action ValidateClicked = () => { };

		public event Action ExitClicked = () => { };
		/// <summary>
		/// The controller overwrites these after creation with values from AgeVerificationSettings.
		/// </summary>
		public bool AutohideKeyboard = true;
		public int HideKeyboardAfter = DefaultHideKeyboardAfter;
		public int TimeoutHours;

		/// <summary>
		/// Three characters allow ages up to 999. The same limit is used in OnTextChanging to hide
		/// the keyboard once the field is full.
		/// </summary>
		private const int MaxAgeLength = 3;
		private const int DefaultHideKeyboardAfter = 2;
		private readonly HideInputBehavior _hideInputBehavior;
		/// <summary>
		/// Ensures the early hide at HideKeyboardAfter characters happens only once per validate
		/// screen. ShowValidateScreen resets it.
		/// </summary>
		private bool _hadAlreadyHidden;

		public ControlNode _ageVerificationContent;
		public TtfTextEditNode _ageTxt;
		public BitmapTextNode _ageTxt_Watermark;
		public ButtonNode _validateBtn;
		public MultilineBitmapTextNode _txtVerifyYourAge;
		public ButtonNode _exitBtn;
		public BitmapTextNode _txtUHOH;
		public MultilineBitmapTextNode _txtDoNotMeetTheAge;
		public MultilineBitmapTextNode _txtMaximumAttempts;
		public BitmapTextNode _timeTxt;
		public ContainerNode _texts;
		public BitmapTextNode _btnValidateName;
		public BitmapTextNode _btnName;
		public BitmapTextNode _timeTxt_PLEASE_TRY_AGAIN_IN_4_HOURS;
		public BitmapTextNode _timeTxt_PLEASE_TRY_AGAIN_IN_1_HOUR;
		public BitmapTextNode _timeTxt_PLEASE_TRY_AGAIN_IN_0_HOURS;
		public ContainerNode _validateBtntexts;
		public ContainerNode _exitBtntexts;
		public BitmapTextNode _btnValidateName_DOWNLOAD;
		public BitmapTextNode _btnValidateName_VALIDATE;
		public BitmapTextNode _btnName_DOWNLOAD;
		public BitmapTextNode _btnName_EXIT;

		/// <summary>
		/// Expects the node fields already to be found by InitializeComponents. The watermark text
		/// is taken from a scene node rather than set in code.
		/// </summary>
		public AgeVerificationScreen(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
		{
			_validateBtn.Clicked += OnValidateClicked;
			_exitBtn.Clicked += () => { ExitClicked(); };

			_ageTxt.TextLineRenderer.MaxLength = MaxAgeLength;
			_ageTxt.TextLineRenderer.TextChanged += OnTextChanging;
			_ageTxt.SoftInputType = SoftInputType.NumberInput;
			_ageTxt.TextLineRenderer.Watermark = _ageTxt_Watermark.GetVisualText();
			_hideInputBehavior = new HideInputBehavior(rootSceneObject.Game.Platform.SoftInput, _ageTxt);

			// SetTexts runs after ShowValidateScreen, so its writes are the last ones made during
			// construction.
			ShowValidateScreen();
			SetTexts();
		}

		private void SetTexts()
		{
			_timeTxt.TextRenderer.Text = TimeTxtPLEASETRYAGAININ4HOURSText;
			_btnValidateName.TextRenderer.Text = BtnValidateNameDOWNLOADText;
			_btnName.TextLineRenderer.Text = BtnNameDOWNLOADText;
		}

		public int? Age
		{
			get
			{
				int age;
				// The text is trimmed and parsed with the invariant culture; empty or non-numeric
				// text gives null. NumberStyles.Integer accepts a leading sign, so "-5" parses as
				// -5.
				if (int.TryParse(_ageTxt.TextLineRenderer.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out age))
				{
					return age;
				}

				return null;
			}
		}

		private string TryAgainString
		{
			get
			{
				// Exactly one hour uses its own text node. Any other count, including 0 or 4,
				// fills the formatted template from the 0-hours node with the hour count.
				if (TimeoutHours == 1)
				{
					return TimeTxtPLEASETRYAGAININ1HOURText;
				}

				return _timeTxt_PLEASE_TRY_AGAIN_IN_0_HOURS.GetFormattedText(TimeoutHours.ToCommaSeparatedString());
			}
		}

		private bool IsValidAge
		{
			get
			{
				var age = Age;
				// Checks only that the number parses and is not negative. The minimum age is
				// enforced by the controller.
				return age != null && age >= 0;
			}
		}

		protected override void OnDeinitialize()
		{
			base.OnDeinitialize();
			// Unsubscribes the handler added in the constructor and disposes the input behavior it
			// created.
			_ageTxt.TextLineRenderer.TextChanged -= OnTextChanging;
			_hideInputBehavior.Dispose();
		}

		/// <summary>
		/// The empty override stops the back button from running the base popup's handling, so the
		/// popup can be left only through its buttons.
		/// </summary>
		protected override void OnBackButton()
		{
		}

		public void ShowValidateScreen()
		{
			_ageTxt.SoftInputType = SoftInputType.NumberInput;
			_hadAlreadyHidden = false;
			// Clears the previous entry, so every retry starts with an empty field and a numeric
			// keyboard.
			_ageTxt.TextLineRenderer.Text = string.Empty;
			_btnValidateName.TextLineRenderer.Text = BtnValidateNameVALIDATEText;
			AgeVerificationContent_ShowInitailState();
		}

		public void ShowExitScreen()
		{
			_btnName.TextLineRenderer.Text = BtnNameEXITText;
			AgeVerificationContent_ShowDisabledState();
		}

		public void ShowTryAgainScreen()
		{
			_timeTxt.TextLineRenderer.Text = TryAgainString;
			_btnName.TextLineRenderer.Text = BtnNameEXITText;
			AgeVerificationContent_ShowTryAgain();
		}

		private void OnValidateClicked()
		{
			// The keyboard is hidden before the event is raised, so it is already closed when the
			// controller changes the screen state.
			HideKeyboard();
			ValidateClicked();
		}

		private void OnTextChanging(string newText)
		{
			// Example with HideKeyboardAfter = 2: typing "1" does nothing, while "18" hides the
			// keyboard once and sets the flag. Reaching three characters, such as "180", hides it
			// again however often it is reopened. Text that doesn't parse as a non-negative number
			// never triggers a hide.
			if (AutohideKeyboard && IsValidAge)
			{
				if (!_hadAlreadyHidden && newText.Length >= HideKeyboardAfter)
				{
					HideKeyboard();
					_hadAlreadyHidden = true;
				}

				if (newText.Length >= MaxAgeLength)
				{
					HideKeyboard();
				}
			}
		}

		private void HideKeyboard()
		{
			Game.Platform.SoftInput.Hide();
		}

		public void AgeVerificationContent_ShowInitailState()
		{
			// The event names must match those defined in the scene's state machine.
			_ageVerificationContent.PostStateMachineEvent("showInitailState");
		}

		public void AgeVerificationContent_ShowDisabledState()
		{
			_ageVerificationContent.PostStateMachineEvent("showDisabledState");
		}

		public void AgeVerificationContent_ShowTryAgain()
		{
			_ageVerificationContent.PostStateMachineEvent("showTryAgain");
		}

		public void ValidateBtn_NoSoundHover()
		{
			_validateBtn.PostStateMachineEvent("noSoundHover");
		}

		public void ValidateBtn_YesSoundHover()
		{
			_validateBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void ValidateBtn_Up()
		{
			_validateBtn.PostStateMachineEvent("up");
		}

		public void ExitBtn_NoSoundHover()
		{
			_exitBtn.PostStateMachineEvent("noSoundHover");
		}

		public void ExitBtn_YesSoundHover()
		{
			_exitBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void ExitBtn_Up()
		{
			_exitBtn.PostStateMachineEvent("up");
		}

		protected override void InitializeComponents()
		{
			// Children are looked up under their parent node. The id "texts" therefore resolves to
			// three different containers, under the content, the validate button and the exit
			// button.
			_ageVerificationContent = _sceneObject.FindById<ControlNode>("ageVerificationContent");
			_ageTxt = _ageVerificationContent.FindById<TtfTextEditNode>("ageTxt");
			_ageTxt_Watermark = _ageVerificationContent.FindById<BitmapTextNode>("ageTxt_Watermark");
			_validateBtn = _ageVerificationContent.FindById<ButtonNode>("validateBtn");
			_txtVerifyYourAge = _ageVerificationContent.FindById<MultilineBitmapTextNode>("txtVerifyYourAge");
			_exitBtn = _ageVerificationContent.FindById<ButtonNode>("exitBtn");
			_txtUHOH = _ageVerificationContent.FindById<BitmapTextNode>("txtUHOH");
			_txtDoNotMeetTheAge = _ageVerificationContent.FindById<MultilineBitmapTextNode>("txtDoNotMeetTheAge");
			_txtMaximumAttempts = _ageVerificationContent.FindById<MultilineBitmapTextNode>("txtMaximumAttempts");
			_timeTxt = _ageVerificationContent.FindById<BitmapTextNode>("timeTxt");
			_texts = _ageVerificationContent.FindById<ContainerNode>("texts");
			_btnValidateName = _validateBtn.FindById<BitmapTextNode>("BtnValidateName");
			_btnName = _exitBtn.FindById<BitmapTextNode>("BtnName");
			_timeTxt_PLEASE_TRY_AGAIN_IN_4_HOURS = _texts.FindById<BitmapTextNode>("timeTxt_PLEASE_TRY_AGAIN_IN_4_HOURS");
			_timeTxt_PLEASE_TRY_AGAIN_IN_1_HOUR = _texts.FindById<BitmapTextNode>("timeTxt_PLEASE_TRY_AGAIN_IN_1_HOUR");
			_timeTxt_PLEASE_TRY_AGAIN_IN_0_HOURS = _texts.FindById<BitmapTextNode>("timeTxt_PLEASE_TRY_AGAIN_IN_0_HOURS");
			_validateBtntexts = _validateBtn.FindById<ContainerNode>("texts");
			_exitBtntexts = _exitBtn.FindById<ContainerNode>("texts");
			_btnValidateName_DOWNLOAD = _validateBtntexts.FindById<BitmapTextNode>("btnValidateName_DOWNLOAD");
			_btnValidateName_VALIDATE = _validateBtntexts.FindById<BitmapTextNode>("btnValidateName_VALIDATE");
			_btnName_DOWNLOAD = _exitBtntexts.FindById<BitmapTextNode>("btnName_DOWNLOAD");
			_btnName_EXIT = _exitBtntexts.FindById<BitmapTextNode>("btnName_EXIT");
			// The base initialization runs only after every field is assigned.
			base.InitializeComponents();
		}


	    public string BtnValidateNameDOWNLOADText
		{
			get
			{
				// Each text property reads the current visual text of its variant node on every
				// access.
				return _btnValidateName_DOWNLOAD.GetVisualText();
			}
		}

	    public string BtnValidateNameVALIDATEText
		{
			get
			{
				return _btnValidateName_VALIDATE.GetVisualText();
			}
		}

	    public string BtnNameDOWNLOADText
		{
			get
			{
				return _btnName_DOWNLOAD.GetVisualText();
			}
		}

	    public string BtnNameEXITText
		{
			get
			{
				return _btnName_EXIT.GetVisualText();
			}
		}

	    public string TimeTxtPLEASETRYAGAININ4HOURSText
		{
			get
			{
				return _timeTxt_PLEASE_TRY_AGAIN_IN_4_HOURS.GetVisualText();
			}
		}

	    public string TimeTxtPLEASETRYAGAININ1HOURText
		{
			get
			{
				return _timeTxt_PLEASE_TRY_AGAIN_IN_1_HOUR.GetVisualText();
			}
		}

	    public string TimeTxtPLEASETRYAGAININ0HOURSText
		{
			get
			{
				return _timeTxt_PLEASE_TRY_AGAIN_IN_0_HOURS.GetVisualText();
			}
		}
	}
}
