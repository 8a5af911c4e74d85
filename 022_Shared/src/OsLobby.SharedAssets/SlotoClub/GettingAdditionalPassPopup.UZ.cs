/*
 * Declares the scene-node fields of the additional-pass popup and read-only accessors for the
 * visual text of its plural template nodes. InitializeComponents in the other part of the class
 * assigns the fields. The three groups of six template nodes are the art that WithData and
 * ShowDaysInClubAnimation hand to the plural resolver, through id patterns that end in a plural
 * category name.
 */
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;

namespace BRITEVEX.Shared.SlotoClub.UI
{
	public partial class GettingAdditionalPassPopup
	{
		/// <summary>
		/// Each accessor reads the current visual text of one template node, so it depends on
		/// InitializeComponents having assigned that node first.
		/// </summary>
		public string SecondPassCounterTxtDAYSPASSOneText => _secondPassCounterTxt_DAYS_PASS_one.GetVisualText();

		public string SecondPassCounterTxtDAYSPASSOtherText => _secondPassCounterTxt_DAYS_PASS_other.GetVisualText();

		public string SecondPassCounterTxtDAYSPASSManyText => _secondPassCounterTxt_DAYS_PASS_many.GetVisualText();

		public string SecondPassCounterTxtDAYSPASSFewText => _secondPassCounterTxt_DAYS_PASS_few.GetVisualText();

		public string SecondPassCounterTxtDAYSPASSTwoText => _secondPassCounterTxt_DAYS_PASS_two.GetVisualText();

		public string SecondPassCounterTxtDAYSPASSZeroText => _secondPassCounterTxt_DAYS_PASS_zero.GetVisualText();

		/// <summary>
		/// These are the templates for the timer counter, matched by the pattern
		/// counterTxt_DAYS_{0} under the timer container's texts node.
		/// </summary>
		public string CounterTxtDAYSOneText => _counterTxt_DAYS_one.GetVisualText();

		public string CounterTxtDAYSOtherText => _counterTxt_DAYS_other.GetVisualText();

		public string CounterTxtDAYSManyText => _counterTxt_DAYS_many.GetVisualText();

		public string CounterTxtDAYSFewText => _counterTxt_DAYS_few.GetVisualText();

		public string CounterTxtDAYSTwoText => _counterTxt_DAYS_two.GetVisualText();

		public string CounterTxtDAYSZeroText => _counterTxt_DAYS_zero.GetVisualText();

		/// <summary>
		/// These are the templates for the main pass counter, matched by passCounterTxt_DAYS_{0}
		/// under the big pass's texts node.
		/// </summary>
		public string PassCounterTxtDAYSOneText => _passCounterTxt_DAYS_one.GetVisualText();

		public string PassCounterTxtDAYSOtherText => _passCounterTxt_DAYS_other.GetVisualText();

		public string PassCounterTxtDAYSManyText => _passCounterTxt_DAYS_many.GetVisualText();

		public string PassCounterTxtDAYSFewText => _passCounterTxt_DAYS_few.GetVisualText();

		public string PassCounterTxtDAYSTwoText => _passCounterTxt_DAYS_two.GetVisualText();

		public string PassCounterTxtDAYSZeroText => _passCounterTxt_DAYS_zero.GetVisualText();

		/// <summary>
		/// Each counter has six variants, one per plural category: one, other, many, few, two and
		/// zero. Their ids must stay in step with the patterns given to InitFromArt in WithData.
		/// </summary>
		public BitmapTextNode _secondPassCounterTxt_DAYS_PASS_one;

		public BitmapTextNode _secondPassCounterTxt_DAYS_PASS_other;

		public BitmapTextNode _secondPassCounterTxt_DAYS_PASS_many;

		public BitmapTextNode _secondPassCounterTxt_DAYS_PASS_few;

		public BitmapTextNode _secondPassCounterTxt_DAYS_PASS_two;

		public BitmapTextNode _secondPassCounterTxt_DAYS_PASS_zero;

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
		/// Root of the popup scene: every other node is found beneath it, and its state machine
		/// receives the ShowPopup and default events.
		/// </summary>
		public ControlNode _additionalPassContainer;

		public ContainerNode _part;

		public ContainerNode _secondPass;

		public ButtonNode _showMeClubBtn;

		public BitmapTextNode _txt_You_can_hold_up_to_two_passes_at_a_time;

		public MultilineBitmapTextNode _txt_As_long_as_you_have_two_Passes__every_Club_Point_you_earn_turns_into_Coins;

		public BitmapTextNode _clubPointsCollectTxt;

		/// <summary>
		/// Holds CounterTxt and raises the start_count_days event that starts the days count-up.
		/// </summary>
		public ContainerNode _tmerContainer;

		public ContainerNode _bigPass;

		public ControlNode _hooraySound;

		/// <summary>
		/// These are the three counters that WithData and the animation write formatted text into;
		/// the _DAYS_ nodes above only supply templates.
		/// </summary>
		public BitmapTextNode _secondPassCounterTxt;

		public BitmapTextNode _counterTxt;

		public TtfTextNode _userNameTxt;

		public BitmapTextNode _passCounterTxt;

		/// <summary>
		/// Parents of the plural template nodes, one per counter.
		/// </summary>
		public ContainerNode _secondPasstexts;

		public ContainerNode _tmerContainertexts;

		public ContainerNode _bigPasstexts;
	}
}
