/*
 * Collects an email and/or a phone number in a form built from a scene, and raises
 * SubmitButtonClicked once every active field validates. InitDataFields takes integer field codes,
 * keeps those that match FieldType, picks the text-field layout by how many remain and sets up
 * input handling for each field; until it runs, no fields are active. Submit validates each active
 * field and copies valid values into one shared details object, which is passed with the event.
 * The close button can be shifted by the text fields' Y offset and later restored to the Y
 * captured at initialization.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Shared.API.Model.InApp;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.InApp.Views
{
  [SceneResource("Popups/InAppEmailPopup/sceneInApp@.object", ScreenConstructor.SharedCM)]
  public class UserInfoDetailsControl : UIControlV3
  {
    public ControlNode _invalidEmail = default(ControlNode);
    public ButtonNode _closeBtn = default(ButtonNode);
    public ControlNode _textFields = default(ControlNode);
    public ButtonNode _submitBtn = default(ButtonNode);
    public ControlNode _fakeInputField = default(ControlNode);

    public BitmapTextNode _invalidEmailTxt = default(BitmapTextNode);
    public BitmapTextEditNode _emailTxt = default(BitmapTextEditNode);
    public BitmapTextEditNode _phoneTxt = default(BitmapTextEditNode);
    public BitmapTextNode _btnName = default(BitmapTextNode);
    public MultilineBitmapTextNode _fakeTxt = default(MultilineBitmapTextNode);
    
    private HideInputBehavior _emailHideInputBehavior;
    private HideInputBehavior _phoneHideInputBehavior;
    /// <summary>
    /// The close button's Y as laid out in the scene, captured in OnInitialize; the two position
    /// methods add to it or restore it.
    /// </summary>
    private float _defaultCloseBtnPositionY;
    public event Action<InAppUserInfoDetailVO> SubmitButtonClicked = e => {};
    
    public event Action CloseButtonClicked = () => {};
    
    public UserInfoDetailsControl(ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager) 
      : base(rootSceneObject, contentManager)
    {
      _closeBtn.Clicked += () => CloseButtonClicked();
      _submitBtn.Clicked += () => OnSubmitButtonClicked();
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      _defaultCloseBtnPositionY = _closeBtn.TransformModel.PositionY;
    }

    /// <summary>
    /// Counts down from the number of active fields, one step per valid field, and raises the event
    /// only at zero. Every field is checked, so more than one error can show at once. Example:
    /// email valid and phone invalid gives 2 - 1 = 1, so no event. With no active fields the count
    /// starts at 0 and the event fires with the details unchanged.
    /// </summary>
    private void OnSubmitButtonClicked()
    {
      int verifiedTexts = _activeDataFields.Count;
      foreach (FieldType fieldType in _activeDataFields)
      {
        switch (fieldType)
        {
          case FieldType.Email:
            if(IsEmailDataValid())
              verifiedTexts--;
            break;
          case FieldType.Phone:
            if (IsPhoneDataValid())
              verifiedTexts--;
            break;
        }
      }
      if(verifiedTexts == 0)
        SubmitButtonClicked(_userInfoDetails);
    }
    
    /// <summary>
    /// A valid email is written into the shared details before returning; an invalid one shows the
    /// error state and leaves any earlier value in place.
    /// </summary>
    private bool IsEmailDataValid()
    {
      var email = _emailTxt.TextLineRenderer.Text;
      if (UserInfoDetailsValidator.IsEmailDataValid(email))
      {
        _userInfoDetails.email = email;
        return true;
      }

      ShowEmailWrongLabel();
      return false;
    }

    /// <summary>
    /// Works like the email check and stores the phone number on success.
    /// </summary>
    private bool IsPhoneDataValid()
    {
      var phone = _phoneTxt.TextLineRenderer.Text;
      if (UserInfoDetailsValidator.IsPhoneDataValid(phone))
      {
        _userInfoDetails.phone = phone;
        return true;
      }

      ShowPhoneWrongLabel();
      return false;
    }
    
    public  enum FieldType
    {
      Email = 1,
      Phone = 2
    }
    
    /// <summary>
    /// Filled only by InitDataFields, and each call appends; the order of the codes sets the order
    /// in which fields are validated.
    /// </summary>
    private List<FieldType> _activeDataFields = new List<FieldType>();
    /// <summary>
    /// One instance is reused across submits, so values from an earlier valid submit stay until
    /// overwritten.
    /// </summary>
    private InAppUserInfoDetailVO _userInfoDetails = new InAppUserInfoDetailVO();
    
    /// <summary>
    /// Order matters: the field list must be built before the layout and per-field setup read it.
    /// </summary>
    public void InitDataFields(int[] dataFields)
    {
      InitActiveDataFields(dataFields);
      SetViewStateForActiveFields();
      InitActiveFieldsBehavior();
    }

    private void InitActiveDataFields(int[] dataFields)
    {
      for (int i = 0; i < dataFields.Length; i++)
      {
        int intFieldType = dataFields[i];
        // Only codes that name a FieldType are kept: [1, 3, 2] gives Email then Phone and drops 3.
        // Repeated codes are kept, so [1, 1] counts as two fields.
        if (Enum.IsDefined(typeof(FieldType), intFieldType))
        {
          _activeDataFields.Add((FieldType)intFieldType);
        }
      }
    }

    /// <summary>
    /// Two or more fields select the combined layout, one field selects the phone-only or email
    /// layout, and no fields posts no layout event.
    /// </summary>
    private void SetViewStateForActiveFields()
    {
      if (_activeDataFields.Count >= 2)
      {
        TextFields_ShowWithPhone();
      }
      else if (_activeDataFields.Count == 1)
      {
        if (_activeDataFields[0] == FieldType.Phone)
        {
          TextFields_ShowPhoneOnly();
        }
        else
        {
          TextFields_ShowEMail();
        }
      }
    }
    private void InitActiveFieldsBehavior()
    {
      foreach (var dataField in _activeDataFields)
      {
        switch (dataField)
        {
          case FieldType.Email:
            InitEmailFieldBehavior();
            break;
          case FieldType.Phone:
            InitPhoneFieldBehavior();
            break;
        }
      }
    }
    
    private void InitEmailFieldBehavior()
    {
      // Built over the platform's soft input and this edit node, and disposed along with the
      // control.
      _emailHideInputBehavior = new HideInputBehavior(_sceneObject.Game.Platform.SoftInput,_emailTxt);
      _emailTxt.TextLineRenderer.TextChanged += OnEmailTextChanged;
    }

    public void UpdateCloseButtonPossitionY()
    {
      // Example: a default Y of 100 with the text fields at Y 40 moves the button to 140.
      _closeBtn.TransformModel.PositionY = _defaultCloseBtnPositionY + KeyboardActiveOffsetY;
    }
    public void SetClosedefaultButtonPossitionY()
    {
      _closeBtn.TransformModel.PositionY = _defaultCloseBtnPositionY;
    }

    /// <summary>
    /// Mirrors the typed email text into the _fakeTxt node.
    /// </summary>
    private void OnEmailTextChanged(string text)
    {
      _fakeTxt.TextBlockRenderer.Text = text;
    }

    public void ShowEmailWrongLabel()
    {
      InvalidEmail_ShowText();
    }

    public void ShowPhoneWrongLabel()
    {
    }

    private void InitPhoneFieldBehavior()
    {
      _phoneHideInputBehavior = new HideInputBehavior(_sceneObject.Game.Platform.SoftInput,_phoneTxt);
    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        RemoveListeners();
        // Behaviors exist only for fields that were activated, hence the null checks.
        if (_emailHideInputBehavior != null)
          _emailHideInputBehavior.Dispose();
        if (_phoneHideInputBehavior != null)
          _phoneHideInputBehavior.Dispose();
      }
      base.Dispose(disposing);
    }
    
    private void RemoveListeners()
    {
      _closeBtn.Clicked -= CloseButtonClicked;
      _submitBtn.Clicked -= OnSubmitButtonClicked;
      _emailTxt.TextLineRenderer.TextChanged -= OnEmailTextChanged;
    }
    
    /// <summary>
    /// The text fields node's Y position, used as the extra offset for the close button.
    /// </summary>
    public float KeyboardActiveOffsetY { get { return  _textFields.TransformModel.PositionY; } }

    #region handlers
        ///<summary>
        ///Triggered when no event occured
        ///</summary>
    public void InvalidEmail_Default()
    {
      _invalidEmail.PostStateMachineEvent("default");
    }
    
    public void InvalidEmail_ShowText()
    {
      _invalidEmail.PostStateMachineEvent("ShowText");
    }
    
        ///<summary>
        ///Triggered when CloseBtn button is hovered and SoundsMuted = true
        ///</summary>
    public void CloseBtn_NoSoundHover()
    {
      _closeBtn.PostStateMachineEvent("noSoundHover");
    }
    
        ///<summary>
        ///Triggered when CloseBtn button is hovered and SoundsMuted = false
        ///</summary>
    public void CloseBtn_YesSoundHover()
    {
      _closeBtn.PostStateMachineEvent("yesSoundHover");
    }
    
        ///<summary>
        ///Triggered when CloseBtn button is released
        ///</summary>
    public void CloseBtn_Up()
    {
      _closeBtn.PostStateMachineEvent("up");
    }
    
    public void TextFields_ShowEMail()
    {
      _textFields.PostStateMachineEvent("ShowE_mail");
    }
    
    public void TextFields_ShowWithPhone()
    {
      _textFields.PostStateMachineEvent("ShowWithPhone");
    }
    
    public void TextFields_ShowPhoneOnly()
    {
      _textFields.PostStateMachineEvent("ShowPhoneOnly");
    }
    
        ///<summary>
        ///Triggered when SubmitBtn button is hovered and SoundsMuted = true
        ///</summary>
    public void SubmitBtn_NoSoundHover()
    {
      _submitBtn.PostStateMachineEvent("noSoundHover");
    }
    
        ///<summary>
        ///Triggered when SubmitBtn button is hovered and SoundsMuted = false
        ///</summary>
    public void SubmitBtn_YesSoundHover()
    {
      _submitBtn.PostStateMachineEvent("yesSoundHover");
    }
    
        ///<summary>
        ///Triggered when SubmitBtn button is released
        ///</summary>
    public void SubmitBtn_Up()
    {
      _submitBtn.PostStateMachineEvent("up");
    }
    
        ///<summary>
        ///Triggered when SubmitBtn button is in "Disabled" status
        ///</summary>
    public void SubmitBtn_Dis()
    {
      _submitBtn.PostStateMachineEvent("dis");
    }
    
        ///<summary>
        ///Triggered when no event occured
        ///</summary>
    public void FakeInputField_Default()
    {
      _fakeInputField.PostStateMachineEvent("default");
    }
    
    public void FakeInputField_ShowFake()
    {
      _fakeInputField.PostStateMachineEvent("ShowFake");
    }

    #endregion
    /// <summary>
    /// Edit nodes and labels are looked up under their parent nodes, so the parents must be found
    /// first.
    /// </summary>
    protected override void InitializeComponents()
    {
        _invalidEmail = _sceneObject.FindById<ControlNode>("InvalidEmail");
        _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
        _textFields = _sceneObject.FindById<ControlNode>("TextFields");
        _submitBtn = _sceneObject.FindById<ButtonNode>("SubmitBtn");
        _fakeInputField = _sceneObject.FindById<ControlNode>("FakeInputField");
        _invalidEmailTxt = _invalidEmail.FindById<BitmapTextNode>("InvalidEmailTxt");
        _emailTxt = _textFields.FindById<BitmapTextEditNode>("EmailTxt");
        _phoneTxt = _textFields.FindById<BitmapTextEditNode>("PhoneTxt");
        _btnName = _submitBtn.FindById<BitmapTextNode>("BtnName");
        _fakeTxt = _fakeInputField.FindById<MultilineBitmapTextNode>("FakeTxt");
        
      base.InitializeComponents();
    }
  }
}
