/*
 * Drives a generic popup scene that tells the user a request was blocked, showing a title from the
 * shared text resources and a support id on one text line. InitializeComponents finds each widget
 * in the scene tree by id. OnInitialize then fills the title and the support-id line and clears
 * the other lines. The fluent With methods set the support id and a single close button. The
 * support id is read only inside OnInitialize, so WithSupportId has to be called before that runs
 * for the id to appear. The State methods post named events to the widgets' state machines to
 * switch their visuals.
 */
using ContentSystem.Scenes;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Content;
using BRITEVEX.CommonViews.Init;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SF.MetaState;
using SM.UI;

namespace BRITEVEX.CommonViews.Popups
{
    
    /// <summary>
    /// The attribute ties this class to the generic popup scene object, and the ids looked up in
    /// InitializeComponents refer to nodes of that scene.
    /// </summary>
    [SceneResource("Popups/sceneGenericPopup@.object", ScreenConstructor.SharedCM, SceneVersion.Default)]
    public class BlockedRequestNotificationPopup : GenericPopup
    {
        /// <summary>
        /// Source of the title string set in OnInitialize; it is supplied once, through the
        /// constructor.
        /// </summary>
        private readonly ICommonTextResources _textResources;
        
        /// <summary>
        /// Support id shown on Line1. It stays null until WithSupportId is called, and only
        /// OnInitialize reads it, so a value set later reaches the screen only if OnInitialize runs
        /// again.
        /// </summary>
        private string _supportId;

        public BlockedRequestNotificationPopup(ContainerNode node, IHierarchicContentManager contentManager, ICommonTextResources textResources)
            : base(node, contentManager)
        {
            _textResources = textResources;
        }
        
        #region Object fields
        /// <summary>
        /// These public node fields are assigned by InitializeComponents and hold nothing until it
        /// has run.
        /// </summary>
        public ButtonNode        _closeBtn;
        public ControlNode       _infoIcon;
        public ControlNode       _buttonContainer;
        public ControlNode       _setTxt;

        /// <summary>
        /// _titleText and _line0 are multiline nodes written through TextBlockRenderer, while the
        /// single-line nodes use TextLineRenderer instead.
        /// </summary>
        public MultilineBitmapTextNode _titleText;
        public BitmapTextNode    _infoText;
        public BitmapTextNode    _genericBottomText;
        public CheckBoxNode      _shareCheckbox;

        public ButtonNode        _centerButton;
        public ButtonNode        _leftButton;
        public ButtonNode        _rightButton;

        public BitmapTextNode    _line1;
        public BitmapTextNode    _line2;
        public BitmapTextNode    _line3;
        public MultilineBitmapTextNode    _line0;

        /// <summary>
        /// Each button has its own ButtonColor and BtnName child. The three sets share the same ids
        /// and are told apart only by the parent node searched in InitializeComponents.
        /// </summary>
        public ControlNode       _centerButtonButtonColor;
        public ControlNode       _leftButtonButtonColor;
        public ControlNode       _rightButtonButtonColor;

        public BitmapTextNode    _centerButtonBtnName;
        public BitmapTextNode    _leftButtonBtnName;
        public BitmapTextNode    _rightButtonBtnName;
        #endregion
        
        #region Virtual methods
        /// <summary>
        /// Runs the base setup first and then fills the text slots. The title comes from the text
        /// resources and Line1 from the stored support id, while Line0, Line2 and Line3 are set to
        /// empty so only those two slots carry text. Each slot that gets a value is first set to an
        /// empty string and then to the value.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _titleText.TextBlockRenderer.Text = string.Empty;
            _titleText.TextBlockRenderer.Text = _textResources.BlockedRequestNotification;
            
            _line0.TextBlockRenderer.Text = string.Empty;
            
            _line1.TextLineRenderer.Text = string.Empty;
            _line1.TextLineRenderer.Text = _supportId;

            _line2.TextLineRenderer.Text = string.Empty;

            _line3.TextLineRenderer.Text = string.Empty;
        }
        #endregion

        #region Additional methods
            /// <summary>
            /// Stores the id for OnInitialize and returns the same popup so calls can be chained,
            /// for example popup.WithSupportId(id).WithOneButton(name).
            /// </summary>
            public BlockedRequestNotificationPopup WithSupportId(string supportId)
            {
                _supportId = supportId;
                
                return this;
            }

            /// <summary>
            /// Makes the center button close the popup with FirstButton, sets the button's label
            /// and switches the button container to its one-button layout. Each call adds another
            /// Clicked handler, so after two calls a single click runs DoClose twice.
            /// </summary>
            public BlockedRequestNotificationPopup WithOneButton(string buttonName)
            {
                _centerButton.Clicked += () =>
                {
                    DoClose(GenericPopupResult.FirstButton);
                };

                _centerButtonBtnName.TextLineRenderer.Text = buttonName;
                ButtonContainer_ShowOneButton();

                return this;
            }
            /// <summary>
            /// Closes with CloseButton as the result, which differs from the FirstButton result
            /// that the center button produces.
            /// </summary>
            public void CloseWithResult()
            {
                DoClose(GenericPopupResult.CloseButton);
            }
            
        #endregion
        #region State methods
            /// <summary>
            /// Each state method posts one fixed event name to one node's state machine. The
            /// strings are passed exactly as written, with mixed casing such as noSoundHover and
            /// ShareCheckbox.
            /// </summary>
            public void CloseBtn_NoSoundHover()                                      { _closeBtn.PostStateMachineEvent                       ("noSoundHover");                    }
            public void CloseBtn_YesSoundHover()                                     { _closeBtn.PostStateMachineEvent                       ("yesSoundHover");                   }
            public void CloseBtn_Up()                                                { _closeBtn.PostStateMachineEvent                       ("up");                              }
            public void InfoIcon_Default()                                           { _infoIcon.PostStateMachineEvent                       ("default");                         }
            public void InfoIcon_ShareCheckbox()                                     { _infoIcon.PostStateMachineEvent                       ("ShareCheckbox");                   }
            public void InfoIcon_GenericBottomText()                                 { _infoIcon.PostStateMachineEvent                       ("genericBottomText");               }
            public void ShareCheckbox_NoSoundHover()                                 { _shareCheckbox.PostStateMachineEvent                  ("noSoundHover");                    }
            public void ShareCheckbox_YesSoundHover()                                { _shareCheckbox.PostStateMachineEvent                  ("yesSoundHover");                   }
            public void ShareCheckbox_Up()                                           { _shareCheckbox.PostStateMachineEvent                  ("up");                              }
            /// <summary>
            /// Called by WithOneButton. ShowTwoButtons is the other layout of the same container,
            /// and none of this class's own methods call it.
            /// </summary>
            public void ButtonContainer_ShowOneButton()                              { _buttonContainer.PostStateMachineEvent                ("ShowOneButton");                   }
            public void ButtonContainer_ShowTwoButtons()                             { _buttonContainer.PostStateMachineEvent                ("ShowTwoButtons");                  } 
            public void CenterButton_NoSoundHover()                                  { _centerButton.PostStateMachineEvent                   ("noSoundHover");                    }
            public void CenterButton_YesSoundHover()                                 { _centerButton.PostStateMachineEvent                   ("yesSoundHover");                   }
            public void CenterButton_Up()                                            { _centerButton.PostStateMachineEvent                   ("up");                              }
            public void CenterButtonButtonColor_Red()                                { _centerButtonButtonColor.PostStateMachineEvent        ("red");                             }
            public void CenterButtonButtonColor_Green()                              { _centerButtonButtonColor.PostStateMachineEvent        ("green");                           }
            public void LeftButton_NoSoundHover()                                    { _leftButton.PostStateMachineEvent                     ("noSoundHover");                    }
            public void LeftButton_YesSoundHover()                                   { _leftButton.PostStateMachineEvent                     ("yesSoundHover");                   }
            public void LeftButton_Up()                                              { _leftButton.PostStateMachineEvent                     ("up");                              }
            public void LeftButtonButtonColor_Red()                                  { _leftButtonButtonColor.PostStateMachineEvent          ("red");                             }
            public void LeftButtonButtonColor_Green()                                { _leftButtonButtonColor.PostStateMachineEvent          ("green");                           }
            public void RightButton_NoSoundHover()                                   { _rightButton.PostStateMachineEvent                    ("noSoundHover");                    }
            public void RightButton_YesSoundHover()                                  { _rightButton.PostStateMachineEvent                    ("yesSoundHover");                   }
            public void RightButton_Up()                                             { _rightButton.PostStateMachineEvent                    ("up");                              }
            public void RightButtonButtonColor_Red()                                 { _rightButtonButtonColor.PostStateMachineEvent         ("red");                             }
            public void RightButtonButtonColor_Green()                               { _rightButtonButtonColor.PostStateMachineEvent         ("green");                           }
            public void SetTxt_Default()                                             { _setTxt.PostStateMachineEvent                         ("default");                         }
            public void SetTxt_Multiline()                                           { _setTxt.PostStateMachineEvent                         ("Multiline");                       }
            public void SetTxt_Multiline2()                                          { _setTxt.PostStateMachineEvent                         ("Multiline2");                      }
        #endregion

        /// <summary>
        /// Resolves every widget field by id while walking down the scene tree. Each child is
        /// searched inside the node found just before it, so a parent's lookup has to come before
        /// its children's. base.InitializeComponents runs only after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn                = _sceneObject.FindById<ButtonNode      >("CloseBtn");
                      _infoIcon                  = _sceneObject.FindById<ControlNode     >("InfoIcon");
                             _infoText               = _infoIcon.FindById<BitmapTextNode     >("InfoText");
                             _genericBottomText      = _infoIcon.FindById<BitmapTextNode     >("genericBottomText");
                             _shareCheckbox          = _infoIcon.FindById<CheckBoxNode       >("ShareCheckbox");
                      _buttonContainer           = _sceneObject.FindById<ControlNode     >("ButtonContainer");
                             _centerButton           = _buttonContainer.FindById<ButtonNode  >("CenterButton");
                                 // ButtonColor and BtnName are searched inside _centerButton
                                 // rather than the whole scene, which keeps them apart from the
                                 // left and right buttons' children that have the same ids.
                                 _centerButtonButtonColor = _centerButton.FindById<ControlNode >("ButtonColor");
                                 _centerButtonBtnName     = _centerButton.FindById<BitmapTextNode>("BtnName");
                             _leftButton             = _buttonContainer.FindById<ButtonNode  >("LeftButton");
                                 _leftButtonButtonColor   = _leftButton.FindById<ControlNode   >("ButtonColor");
                                 _leftButtonBtnName       = _leftButton.FindById<BitmapTextNode >("BtnName");
                             _rightButton            = _buttonContainer.FindById<ButtonNode  >("RightButton");
                                 _rightButtonButtonColor   = _rightButton.FindById<ControlNode   >("ButtonColor");
                                 _rightButtonBtnName       = _rightButton.FindById<BitmapTextNode>("BtnName");
                      _setTxt                    = _sceneObject.FindById<ControlNode     >("SetTxt");
                             _line1                  = _setTxt.FindById<BitmapTextNode     >("Line1");
                             _line2                  = _setTxt.FindById<BitmapTextNode     >("Line2");
                             _line3                  = _setTxt.FindById<BitmapTextNode     >("Line3");
                             _line0                  = _setTxt.FindById<MultilineBitmapTextNode>("Line0");
            // TitleText is searched from the scene object rather than from one of the container
            // nodes above.
            _titleText               = _sceneObject.FindById<MultilineBitmapTextNode>("TitleText");

            base.InitializeComponents();
        }
    }
}
