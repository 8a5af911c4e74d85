/*
 * Drives the popup shown when a second club pass is gained: it fills three day counters and the
 * user name, animates the timer counter, and closes on the button or on a back press. WithData
 * stores the day counts and writes each counter through a plural resolver built from that
 * counter's template nodes. OnShow starts the container's ShowPopup state. When the timer
 * container raises start_count_days, ShowDaysInClubAnimation counts the timer text from the
 * second-pass days up to the club days. WithData must therefore run before that event, or the
 * count runs from 0 to 0.
 */
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using Evtero.Ext;
using BRITEVEX.Shared.SlotoClub.Command;

namespace BRITEVEX.Shared.SlotoClub.UI {
    [SceneResource("SlotoClub/Popups/sceneAdditionalPassPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public partial class GettingAdditionalPassPopup : PopupV3<SlotoClubPopupResult>
    {
        /// <summary>
        /// Length passed to the animator for the days count-up.
        /// </summary>
        private const int DaysAnimationDuration = 500;

        /// <summary>
        /// Start and end values of the count-up, kept from WithData; both stay 0 until WithData is
        /// called.
        /// </summary>
        private int _daysInClub;
        private int _daysInSecondPass;
        private readonly SM.Localization.API.PluralText.IPluralTextResolver _textResolver;

        public GettingAdditionalPassPopup(ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager, SM.Localization.API.PluralText.IPluralTextResolver textResolver) : base(node, contentManager)
        {
            // Both subscriptions need _showMeClubBtn and _tmerContainer to be assigned already
            // when this body runs, or they would dereference null.
            _showMeClubBtn.Clicked += () =>
            {
                DoClose(SlotoClubPopupResult.Close);
            };

            // The count-up runs when the scene raises start_count_days rather than at show time.
            _tmerContainer.EventFilters.Add(new EventFilterByEventName("start_count_days", () =>
            {
                ShowDaysInClubAnimation();
            }));

            _textResolver = textResolver;
        }

        /// <summary>
        /// Returns this so the call can be chained. Example: WithData(10, 7, 3, name) writes the
        /// text Resolve picks for 7 into the timer and main pass counters, 3 into the second pass
        /// counter, and 7 into ClubPointsCollectTxt. The value 10 is used only later, as the end of
        /// the count-up.
        /// </summary>
        public GettingAdditionalPassPopup WithData(int daysInClub, int daysInFirstPass, int daysInSecondPass, string userName)
        {
            _daysInClub = daysInClub;
            _daysInSecondPass = daysInSecondPass;

            // Each resolver is built from a container and an id pattern, so the patterns must
            // match the template ids in InitializeComponents. The resolved text then serves as the
            // format string, with the count as argument {0}.
            var pluralResolver = _textResolver.InitFromArt(_tmerContainer, "counterTxt_DAYS_{0}");
            var firstPluralResolver = _textResolver.InitFromArt(_bigPass, "passCounterTxt_DAYS_{0}");
            var secondPluralResolver = _textResolver.InitFromArt(_secondPass, "secondPassCounterTxt_DAYS_PASS_{0}");
            _counterTxt.TextLineRenderer.Text = string.Format(pluralResolver.Resolve(daysInFirstPass), daysInFirstPass);
            _passCounterTxt.TextLineRenderer.Text = string.Format(firstPluralResolver.Resolve(daysInFirstPass), daysInFirstPass);
            _secondPassCounterTxt.TextLineRenderer.Text = string.Format(secondPluralResolver.Resolve(_daysInSecondPass), _daysInSecondPass);
            _userNameTxt.TextLineRenderer.Text = userName;

            _clubPointsCollectTxt.TextLineRenderer.Text = daysInFirstPass.ToCommaSeparatedString();

            return this;
        }

        /// <summary>
        /// Starts the container's ShowPopup state each time the popup is shown.
        /// </summary>
        public override void OnShow()
        {
            AdditionalPassContainer_ShowPopup();
        }

        /// <summary>
        /// A back press gives the same Close result as the ShowMeClub button.
        /// </summary>
        protected override void OnBackButton()
        {
            DoClose(SlotoClubPopupResult.Close);
        }

        /// <summary>
        /// Runs from the event-filter callback, which does not await it. It builds a fresh resolver
        /// for the timer templates and steps the value from _daysInSecondPass to _daysInClub over
        /// DaysAnimationDuration, on ticks from FramePulse, rewriting the counter text each step.
        /// With 3 and 10 the text moves from 3 up to 10 days. The animator is disposed once the
        /// interpolation completes.
        /// </summary>
        private async void ShowDaysInClubAnimation()
        {
            var pluralResolver = _textResolver.InitFromArt(_tmerContainer, "counterTxt_DAYS_{0}");

            using (var animator = new Evtero.Ext.Utils.Animator(FramePulse))
            {
                await animator.LinearInterpolationAsync(DaysAnimationDuration, _daysInSecondPass, _daysInClub, v =>
                {
                    _counterTxt.TextLineRenderer.Text = string.Format(pluralResolver.Resolve(v), v);
                });
            }
        }

        /// <summary>
        /// Each wrapper below posts one event name to a node's state machine, and the names must
        /// match the states defined in the scene.
        /// </summary>
        public void AdditionalPassContainer_Default()
        {
            _additionalPassContainer.PostStateMachineEvent("default");
        }

        public void AdditionalPassContainer_ShowPopup()
        {
            _additionalPassContainer.PostStateMachineEvent("ShowPopup");
        }

        public void ShowMeClubBtn_Up()
        {
            _showMeClubBtn.PostStateMachineEvent("up");
        }

        public void HooraySound_Stop()
        {
            _hooraySound.PostStateMachineEvent("stop");
        }

        public void HooraySound_Play()
        {
            _hooraySound.PostStateMachineEvent("play");
        }

        /// <summary>
        /// Looks up nodes by id, parents before children, because each child search starts from a
        /// field set earlier in this method. base.InitializeComponents runs only after every field
        /// is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _additionalPassContainer = _sceneObject.FindById<ControlNode>("AdditionalPassContainer");
            _part = _additionalPassContainer.FindById<ContainerNode>("Part");
            _secondPass = _additionalPassContainer.FindById<ContainerNode>("secondPass");
            _showMeClubBtn = _additionalPassContainer.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("ShowMeClubBtn");
            _txt_You_can_hold_up_to_two_passes_at_a_time = _additionalPassContainer.FindById<BitmapTextNode>("txt_You_can_hold_up_to_two_passes_at_a_time");
            _txt_As_long_as_you_have_two_Passes__every_Club_Point_you_earn_turns_into_Coins = _additionalPassContainer.FindById<MultilineBitmapTextNode>("txt_As_long_as_you_have_two_Passes__every_Club_Point_you_earn_turns_into_Coins");
            _clubPointsCollectTxt = _additionalPassContainer.FindById<BitmapTextNode>("ClubPointsCollectTxt");
            _tmerContainer = _additionalPassContainer.FindById<ContainerNode>("TmerContainer");
            _bigPass = _additionalPassContainer.FindById<ContainerNode>("BigPass");
            _hooraySound = _additionalPassContainer.FindById<ControlNode>("HooraySound");
            _secondPassCounterTxt = _secondPass.FindById<BitmapTextNode>("SecondPassCounterTxt");
            _counterTxt = _tmerContainer.FindById<BitmapTextNode>("CounterTxt");
            _userNameTxt = _bigPass.FindById<Evtero.Scene.V3.TtfTextNode>("UserNameTxt");
            _passCounterTxt = _bigPass.FindById<BitmapTextNode>("PassCounterTxt");
            _secondPasstexts = _secondPass.FindById<ContainerNode>("texts");
            _tmerContainertexts = _tmerContainer.FindById<ContainerNode>("texts");
            _bigPasstexts = _bigPass.FindById<ContainerNode>("texts");
            // These template ids must match the patterns given to InitFromArt in WithData and
            // ShowDaysInClubAnimation.
            _secondPassCounterTxt_DAYS_PASS_one = _secondPasstexts.FindById<BitmapTextNode>("secondPassCounterTxt_DAYS_PASS_one");
            _secondPassCounterTxt_DAYS_PASS_other = _secondPasstexts.FindById<BitmapTextNode>("secondPassCounterTxt_DAYS_PASS_other");
            _secondPassCounterTxt_DAYS_PASS_many = _secondPasstexts.FindById<BitmapTextNode>("secondPassCounterTxt_DAYS_PASS_many");
            _secondPassCounterTxt_DAYS_PASS_few = _secondPasstexts.FindById<BitmapTextNode>("secondPassCounterTxt_DAYS_PASS_few");
            _secondPassCounterTxt_DAYS_PASS_two = _secondPasstexts.FindById<BitmapTextNode>("secondPassCounterTxt_DAYS_PASS_two");
            _secondPassCounterTxt_DAYS_PASS_zero = _secondPasstexts.FindById<BitmapTextNode>("secondPassCounterTxt_DAYS_PASS_zero");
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

            base.InitializeComponents();
        }
    }
}
