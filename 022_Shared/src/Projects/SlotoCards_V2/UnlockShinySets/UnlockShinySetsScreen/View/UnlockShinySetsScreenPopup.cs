/*
 * Scene-backed popup view with a sets container, header texts and four buttons.
 * InitializeComponents finds its nodes by id in the scene, the constructor subscribes the close,
 * fake close and lit buttons, and OnDeinitialize removes those handlers. Clicks and the back
 * button are forwarded as ThatsLitClicked and CloseClicked, and the show and fade-out methods post
 * named events to the popup's state machine, with or without a background.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.View
{
    [SceneResource( "SlotoCardsVer2/Album/Popups/ShinyFinishSet/sceneSCShinyPopupsNewSetOpened@.object", ScreenConstructor.SharedCM )]
    public class UnlockShinySetsScreenPopup : PopupV3<Unit>, IUnlockShinySetsScreenPopup
    {
        /// <summary>
        /// Starting with an empty delegate lets OnLitClicked raise the event with no subscribers
        /// and without a null check.
        /// </summary>
        [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
        public event Action ThatsLitClicked = () => { };

        [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
        public event Action CloseClicked = () => { };

        #region Fields

        /// <summary>
        /// Root control whose state machine receives the show and fade-out events.
        /// </summary>
        public ControlNode _newSetOpenedPopup;

        public ContainerNode _dialog;
        public BitmapTextNode _subHeader_completingMoreSets_line1;
        public BitmapTextNode _subHeader_completingMoreSets_line2;
        public ContainerNode _containerForSets;
        public ButtonNode _litBtn;
        public ButtonNode _fakeCloseBtn;
        public ContainerNode _coinsBounds;
        public ButtonNode _collectBtn;
        public ButtonNode _closeBtn;

        /// <summary>
        /// Holds all dialog nodes with id headerTxt, not just one.
        /// </summary>
        public IReadOnlyCollection<BitmapTextNode> _dialogheaderTxt;
        public BitmapTextNode _litBtnbtnText_Lit;
        /// <summary>
        /// Both button texts share the id btnText_Lit; each is found under its own button.
        /// </summary>
        public BitmapTextNode _collectBtnbtnText_Lit;

        #endregion

        #region Constructors

        /// <summary>
        /// The button fields are read here, so the base constructor must already have run
        /// InitializeComponents; otherwise these subscriptions throw on null fields.
        /// </summary>
        public UnlockShinySetsScreenPopup( ContainerNode node, IHierarchicContentManager contentManager ) : base( node, contentManager )
        {
            _closeBtn.Clicked += OnCloseClicked;
            _fakeCloseBtn.Clicked += OnCloseClicked;
            _litBtn.Clicked += OnLitClicked;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes exactly the handlers the constructor added, before base cleanup, so the buttons
        /// no longer reference this popup.
        /// </summary>
        protected override void OnDeinitialize()
        {
            _closeBtn.Clicked -= OnCloseClicked;
            _fakeCloseBtn.Clicked -= OnCloseClicked;
            _litBtn.Clicked -= OnLitClicked;

            base.OnDeinitialize();
        }

        /// <summary>
        /// The back button behaves like the close buttons and raises CloseClicked.
        /// </summary>
        protected override void OnBackButton()
        {
            OnCloseClicked();
        }

        public Game SceneGame => Game;

        /// <summary>
        /// Exposes the sets container so code outside the view can reach it.
        /// </summary>
        public ContainerNode SetsContainer => _containerForSets;

        /// <summary>
        /// ShowStandalone and FadeOutStandalone use the with-background state events, ShowAsPartOf
        /// and FadeOutAsPartOf the ones without, so pair each show with the matching fade-out.
        /// </summary>
        public void ShowStandalone()
        {
            NewSetOpenedPopup_ShowNewSetsPopupWithBg();
        }

        public void ShowAsPartOf()
        {
            NewSetOpenedPopup_ShowNewSetsPopup();
        }

        public void FadeOutStandalone()
        {
            NewSetOpenedPopup_FadeOutNewSetsPopupWithBg();
        }

        public void FadeOutAsPartOf()
        {
            NewSetOpenedPopup_FadeOutNewSetsPopup();
        }

        private void OnLitClicked()
        {
            ThatsLitClicked();
        }

        private void OnCloseClicked()
        {
            CloseClicked();
        }

        public void NewSetOpenedPopup_ShowNewSetsPopup()
        {
            // State event names must match the scene exactly, and their casing varies: this one
            // starts with a capital S, the other three with lowercase letters.
            _newSetOpenedPopup.PostStateMachineEvent( "ShowNewSetsPopup" );
        }

        public void NewSetOpenedPopup_FadeOutNewSetsPopup()
        {
            _newSetOpenedPopup.PostStateMachineEvent( "fadeOutNewSetsPopup" );
        }

        public void NewSetOpenedPopup_ShowNewSetsPopupWithBg()
        {
            _newSetOpenedPopup.PostStateMachineEvent( "showNewSetsPopupWithBg" );
        }

        public void NewSetOpenedPopup_FadeOutNewSetsPopupWithBg()
        {
            _newSetOpenedPopup.PostStateMachineEvent( "fadeOutNewSetsPopupWithBg" );
        }

        /// <summary>
        /// Each button's hover and up methods post the same event names, noSoundHover,
        /// yesSoundHover and up, to that button's own state machine.
        /// </summary>
        public void LitBtn_NoSoundHover()
        {
            _litBtn.PostStateMachineEvent( "noSoundHover" );
        }

        public void LitBtn_YesSoundHover()
        {
            _litBtn.PostStateMachineEvent( "yesSoundHover" );
        }

        public void LitBtn_Up()
        {
            _litBtn.PostStateMachineEvent( "up" );
        }

        public void FakeCloseBtn_NoSoundHover()
        {
            _fakeCloseBtn.PostStateMachineEvent( "noSoundHover" );
        }

        public void FakeCloseBtn_YesSoundHover()
        {
            _fakeCloseBtn.PostStateMachineEvent( "yesSoundHover" );
        }

        public void FakeCloseBtn_Up()
        {
            _fakeCloseBtn.PostStateMachineEvent( "up" );
        }

        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.PostStateMachineEvent( "noSoundHover" );
        }

        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.PostStateMachineEvent( "yesSoundHover" );
        }

        public void CollectBtn_Up()
        {
            _collectBtn.PostStateMachineEvent( "up" );
        }

        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.PostStateMachineEvent( "noSoundHover" );
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.PostStateMachineEvent( "yesSoundHover" );
        }

        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent( "up" );
        }

        protected override void InitializeComponents()
        {
            // Lookups go top down: the popup from the scene object, most nodes from dialog, and
            // the button texts from their buttons, so parents must be assigned before their
            // children are searched.
            _newSetOpenedPopup = _sceneObject.FindById<ControlNode>( "newSetOpenedPopup" );
            _dialog = _newSetOpenedPopup.FindById<ContainerNode>( "dialog" );
            _subHeader_completingMoreSets_line1 = _dialog.FindById<BitmapTextNode>( "subHeader_completingMoreSets_line1" );
            _subHeader_completingMoreSets_line2 = _dialog.FindById<BitmapTextNode>( "subHeader_completingMoreSets_line2" );
            _containerForSets = _dialog.FindById<ContainerNode>( "containerForSets" );
            _litBtn = _dialog.FindById<ButtonNode>( "litBtn" );
            _fakeCloseBtn = _dialog.FindById<ButtonNode>( "fakeCloseBtn" );
            _coinsBounds = _dialog.FindById<ContainerNode>( "CoinsBounds" );
            _collectBtn = _dialog.FindById<ButtonNode>( "collectBtn" );
            // CloseBtn and CoinsBounds are capitalized unlike the other ids; the strings must
            // match the scene's ids as written.
            _closeBtn = _dialog.FindById<ButtonNode>( "CloseBtn" );

            _dialogheaderTxt = _dialog.FindAllById<BitmapTextNode>( "headerTxt" );
            _litBtnbtnText_Lit = _litBtn.FindById<BitmapTextNode>( "btnText_Lit" );
            _collectBtnbtnText_Lit = _collectBtn.FindById<BitmapTextNode>( "btnText_Lit" );
            // Base initialization runs only after every field here has been assigned.
            base.InitializeComponents();
        }

        #endregion
    }
}
