/*
 * Shows a popup that welcomes the player into the club, with the user name, a day count on the
 * pass and a counter that counts up from zero. The constructor binds both buttons and a scene
 * event. WithData fills in the texts and sets whether the later button is visible, and OnShow
 * starts the intro state. When the scene posts start_count_days on the timer container, the
 * counter animates from zero to the stored day count, choosing a plural-form template for each
 * number shown. Every close goes through DoClose, with a result telling the caller to open the
 * club lobby or continue play.
 */
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Events.Filters;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SM.Localization.API.PluralText;
using BRITEVEX.Shared.SlotoClub.Command;

namespace BRITEVEX.Shared.SlotoClub.UI
{
    /// <summary>
    /// The scene asset named here supplies every node that InitializeComponents looks up by id.
    /// </summary>
    [SceneResource(
        "SlotoClub/Popups/sceneIntroPopup@.object", 
        ScreenConstructor.SharedCM, 
        ContentSystem.Scenes.SceneVersion.Version1)]
    public class EnterTheSlotoClubPopup : PopupV3<SlotoClubPopupResult>
    {
        /// <summary>
        /// Duration handed to LinearInterpolationAsync for the count-up from zero to the day count.
        /// </summary>
        private const int DaysAnimationDuration = 500;
        /// <summary>
        /// Set by WithData and read later by the animation, so WithData must run before the scene
        /// posts start_count_days, or the count runs from 0 to 0.
        /// </summary>
        private int _daysInClub;
        /// <summary>
        /// Controls both whether the later button is shown and which result the back button
        /// returns.
        /// </summary>
        private bool _isInMachine;
        private readonly IPluralTextResolver _textResolver;

        #region GUI

        /// <summary>
        /// Node references assigned in InitializeComponents; each _DAYS_ node holds one text
        /// template, with a plural form name as its suffix.
        /// </summary>
        public ControlNode _introPopupContent;
        public ContainerNode _part;
        public ButtonNode _showMeClubBtn;
        public ContainerNode _tmerContainer;
        public ControlNode _smallParticles;
        public ContainerNode _laterBtnContainer;
        public ContainerNode _bigPass;
        public MultilineBitmapTextNode _txt_GREAT_YOU_JUST_GOT_YOUR_PASS_AND_MADE_IT_INTO_THE_CLUB;
        public BitmapTextNode _txt_Check_out_these_amazing_benefits;
        public ControlNode _youreInSound;
        public BitmapTextNode _counterTxt;
        public ButtonNode _laterBtn;
        public TtfTextNode _userNameTxt;
        public BitmapTextNode _passCounterTxt;
        public ContainerNode _tmerContainertexts;
        public ContainerNode _bigPasstexts;
        public BitmapTextNode _counterTxt_DAYS_one;
        public BitmapTextNode _counterTxt_DAYS_other;
        public BitmapTextNode _counterTxt_DAYS_many;
        public BitmapTextNode _counterTxt_DAYS_few;
        public BitmapTextNode _counterTxt_DAYS_two;
        public BitmapTextNode _counterTxt_DAYS_zero;
        public BitmapTextNode _passCounterTxt_DAYS_one;
        public BitmapTextNode _passCounterTxt_DAYS_other;
        public BitmapTextNode _passCounterTxt_DAYS_many;
        public BitmapTextNode _passCounterTxt_DAYS_few;
        public BitmapTextNode _passCounterTxt_DAYS_two;
        public BitmapTextNode _passCounterTxt_DAYS_zero;

        /// <summary>
        /// Read-only access to the visual text of each template node as authored in the scene.
        /// </summary>
        public string CounterTxtDAYSOneText { get { return _counterTxt_DAYS_one.GetVisualText(); } }
        public string CounterTxtDAYSOtherText { get { return _counterTxt_DAYS_other.GetVisualText(); } }
        public string CounterTxtDAYSManyText { get { return _counterTxt_DAYS_many.GetVisualText(); } }
        public string CounterTxtDAYSFewText { get { return _counterTxt_DAYS_few.GetVisualText(); } }
        public string CounterTxtDAYSTwoText { get { return _counterTxt_DAYS_two.GetVisualText(); } }
        public string CounterTxtDAYSZeroText { get { return _counterTxt_DAYS_zero.GetVisualText(); } }
        public string PassCounterTxtDAYSOneText { get { return _passCounterTxt_DAYS_one.GetVisualText(); } }
        public string PassCounterTxtDAYSOtherText { get { return _passCounterTxt_DAYS_other.GetVisualText(); } }
        public string PassCounterTxtDAYSManyText { get { return _passCounterTxt_DAYS_many.GetVisualText(); } }
        public string PassCounterTxtDAYSFewText { get { return _passCounterTxt_DAYS_few.GetVisualText(); } }
        public string PassCounterTxtDAYSTwoText { get { return _passCounterTxt_DAYS_two.GetVisualText(); } }
        public string PassCounterTxtDAYSZeroText { get { return _passCounterTxt_DAYS_zero.GetVisualText(); } }

        #endregion

        public EnterTheSlotoClubPopup(
            ContainerNode node,
            Evtero.Content.IHierarchicContentManager contentManager,
            IPluralTextResolver textResolver)
            : base(node, contentManager)
        {
            // Show me the club closes with the lobby result, and later closes with the
            // continue-play result.
            _showMeClubBtn.Clicked += () => DoClose(SlotoClubPopupResult.CloseAndShowSlotoClubLobby);
            _laterBtn.Clicked += () => DoClose(SlotoClubPopupResult.CloseAndContinuePlay);

            // The count-up starts only when the scene posts this event on the timer container, not
            // when data is set or the popup is shown.
            _tmerContainer.EventFilters.Add(new EventFilterByEventName(
                "start_count_days", () => ShowDaysInClubAnimation()));

            _textResolver = textResolver;
        }

        /// <summary>
        /// Returns the popup itself so the call can be chained after construction; it must run
        /// before showing, since it sets the texts and the values the animation reads.
        /// </summary>
        public EnterTheSlotoClubPopup WithData(int daysInClub, string userName, bool isInMachine)
        {
            _daysInClub = daysInClub;
            _isInMachine = isInMachine;

            // The pattern's placeholder stands in for the plural form suffix of the template nodes
            // under _bigPass, such as passCounterTxt_DAYS_one.
            var passCounterTxtResolver = _textResolver.InitFromArt(_bigPass, "passCounterTxt_DAYS_{0}");

            // Until the count-up runs, the counter shows a zero template formatted with 0, which
            // matches the animation's start value.
            _counterTxt.TextLineRenderer.Text = string.Format(_passCounterTxt_DAYS_zero.GetVisualText(), 0);
            // Example: with 5 days, the resolver picks the template for 5, and Format writes 5
            // into it.
            _passCounterTxt.TextLineRenderer.Text = string.Format(passCounterTxtResolver.Resolve(daysInClub), daysInClub);
            _userNameTxt.TextLineRenderer.Text = userName;

            // The later button, which closes with CloseAndContinuePlay, is shown only when
            // isInMachine is true.
            _laterBtnContainer.Hidden = !isInMachine;


            return this;
        }
        
        /// <summary>
        /// Runs as async void from the event filter callback, so nothing awaits it.
        /// </summary>
        private async void ShowDaysInClubAnimation()
        {
            // The resolver over the timer templates is built again each time the event fires.
            var resolver = _textResolver.InitFromArt(_tmerContainer, "counterTxt_DAYS_{0}");

            // The animator is driven by FramePulse and is disposed when the interpolation ends.
            // Each step writes v into the template resolved for v. For example, with 2 days the
            // values run from 0 up to 2, and each value may use a different plural template.
            using (var animator = new Animator(FramePulse))
                await animator.LinearInterpolationAsync(DaysAnimationDuration, 0, _daysInClub,
                    v => _counterTxt.TextLineRenderer.Text = string.Format(resolver.Resolve(v), v));
        }

        /// <summary>
        /// Back follows the buttons: inside a machine it acts like later, and otherwise like show
        /// me the club.
        /// </summary>
        protected override void OnBackButton()
        {
            if (_isInMachine)
                DoClose(SlotoClubPopupResult.CloseAndContinuePlay);
            else
                DoClose(SlotoClubPopupResult.CloseAndShowSlotoClubLobby);
        }

        #region Override Popup_V3

        /// <summary>
        /// Only the intro state is started here; the count-up waits for the scene's
        /// start_count_days event.
        /// </summary>
        public override void OnShow()
        {
            this.IntroPopupContent_ShowPopup();
        }

        #endregion

        #region Additional API

        /// <summary>
        /// Thin wrappers that post named events to the state machines of scene nodes; each name
        /// must match a state event authored in the scene.
        /// </summary>
        public void IntroPopupContent_Default() 
        {
            _introPopupContent.PostStateMachineEvent("default");
        }
        public void IntroPopupContent_ShowPopup() 
        {
            _introPopupContent.PostStateMachineEvent("ShowPopup");
        }
        public void ShowMeClubBtn_Up() 
        {
            _showMeClubBtn.PostStateMachineEvent("up");
        }
        public void SmallParticles_Default() 
        {
            _smallParticles.PostStateMachineEvent("default");
        }
        public void SmallParticles_ShowParticles() 
        {
            _smallParticles.PostStateMachineEvent("ShowParticles");
        }
        public void LaterBtn_Up() 
        {
            _laterBtn.PostStateMachineEvent("up");
        }
        public void YoureInSound_Stop() 
        {
            _youreInSound.PostStateMachineEvent("stop");
        }
        public void YoureInSound_Play() 
        {
            _youreInSound.PostStateMachineEvent("play");
        }

        #endregion

        #region InitializeComponents

        /// <summary>
        /// Lookups run parent first, because each child is searched under a node found earlier. For
        /// example, CounterTxt is found under TmerContainer, and the DAYS templates under each
        /// texts container. Both texts containers share the id texts, so only the parent that is
        /// searched tells them apart.
        /// </summary>
        protected override void InitializeComponents()
        {
            _introPopupContent = _sceneObject.FindById<ControlNode>("IntroPopupContent");
            _part = _introPopupContent.FindById<ContainerNode>("Part");
            _showMeClubBtn = _introPopupContent.FindById<ButtonNode>("ShowMeClubBtn");
            _tmerContainer = _introPopupContent.FindById<ContainerNode>("TmerContainer");
            _smallParticles = _introPopupContent.FindById<ControlNode>("SmallParticles");
            _laterBtnContainer = _introPopupContent.FindById<ContainerNode>("LaterBtnContainer");
            _bigPass = _introPopupContent.FindById<ContainerNode>("BigPass");
            _txt_GREAT_YOU_JUST_GOT_YOUR_PASS_AND_MADE_IT_INTO_THE_CLUB = _introPopupContent.FindById<MultilineBitmapTextNode>("txt_GREAT_YOU_JUST_GOT_YOUR_PASS_AND_MADE_IT_INTO_THE_CLUB");
            _txt_Check_out_these_amazing_benefits = _introPopupContent.FindById<BitmapTextNode>("txt_Check_out_these_amazing_benefits");
            _youreInSound = _introPopupContent.FindById<ControlNode>("YoureInSound");
            _counterTxt = _tmerContainer.FindById<BitmapTextNode>("CounterTxt");
            _laterBtn = _laterBtnContainer.FindById<ButtonNode>("LaterBtn");
            _userNameTxt = _bigPass.FindById<TtfTextNode>("UserNameTxt");
            _passCounterTxt = _bigPass.FindById<BitmapTextNode>("PassCounterTxt");
            _tmerContainertexts = _tmerContainer.FindById<ContainerNode>("texts");
            _bigPasstexts = _bigPass.FindById<ContainerNode>("texts");
            _counterTxt_DAYS_one = _tmerContainertexts.FindById<BitmapTextNode>("counterTxt_DAYS_one");
            _counterTxt_DAYS_other = _tmerContainertexts.FindById<BitmapTextNode>("counterTxt_DAYS_other");
            _counterTxt_DAYS_many = _tmerContainertexts.FindById<BitmapTextNode>("counterTxt_DAYS_many");
            _counterTxt_DAYS_few = _tmerContainertexts.FindById<BitmapTextNode>("counterTxt_DAYS_few");
            _counterTxt_DAYS_two = _tmerContainertexts.FindById<BitmapTextNode>("counterTxt_DAYS_two");
            _counterTxt_DAYS_zero = _tmerContainertexts.FindById<BitmapTextNode>("counterTxt_DAYS_zero");
            _passCounterTxt_DAYS_one = _bigPasstexts.FindById<BitmapTextNode>("passCounterTxt_DAYS_one");
            _passCounterTxt_DAYS_other = _bigPasstexts.FindById<BitmapTextNode>("passCounterTxt_DAYS_other");
            _passCounterTxt_DAYS_many = _bigPasstexts.FindById<BitmapTextNode>("passCounterTxt_DAYS_many");
            _passCounterTxt_DAYS_few = _bigPasstexts.FindById<BitmapTextNode>("passCounterTxt_DAYS_few");
            _passCounterTxt_DAYS_two = _bigPasstexts.FindById<BitmapTextNode>("passCounterTxt_DAYS_two");
            _passCounterTxt_DAYS_zero = _bigPasstexts.FindById<BitmapTextNode>("passCounterTxt_DAYS_zero");

            // The base initialization is called last, after every field here has been assigned.
            base.InitializeComponents();
        }

        #endregion
    }
}
