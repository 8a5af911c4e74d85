/*
 * Drives a popup scene's widgets for the club arena screen. The constructor wires the buttons
 * either to a Close result or to four events that the owner subscribes to. The owner then pushes
 * state through the public view methods. Those methods either write formatted numbers and text
 * into bitmap text nodes, or combine small helpers that each post one named event to a node's
 * state machine, which switches the art's look. InitializeComponents fills the public node fields
 * from the scene tree, and the constructor and every view method depend on those fields being set
 * first.
 */
using System;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using ContentSystem.Scenes;
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using SM.Localization.API.PluralText;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
	/// <summary>
	/// Binds the class to its scene resource, built with the shared screen constructor as a V3
	/// scene. The PopupV3 base is typed by the result value that DoClose hands back.
	/// </summary>
	[SceneResource("SlotoClub/Benefits/sceneSlotoClubArena@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
	public class SlotoClubArenaView
		: PopupV3<SlotoClubArenaResult>,
		ISlotoClubTimerView
	{
		/// <summary>
		/// Built in the constructor from the injected resolver and the pass placement art.
		/// UpdateSlotoClubTimer asks it for a day-count format string that fits a given number of
		/// days.
		/// </summary>
		private readonly IPluralTextResolver _textResolver;

		// auto generated
		public event Action MenuActiveChanged = () => { };
		public event Action MenuBenefitClicked = () => { };
		public event Action MenuEarningPointsClicked = () => { };
		public event Action MenuRulesClicked = () => { };

		/// <summary>
		/// Assumes the node fields are already assigned when this body runs, since it subscribes to
		/// their Clicked events. The close button resolves the popup with Close, while the other
		/// buttons only raise events and leave page switching to subscribers. The resolver is
		/// initialized with _passPlacement and an id pattern whose {0} slot fits the
		/// daysCounterTxt_one, _other, _many, _few, _two and _zero nodes found in
		/// InitializeComponents.
		/// </summary>
		public SlotoClubArenaView(ContainerNode rootNode, IHierarchicContentManager contentManager, IPluralTextResolver textResolver)
			: base(rootNode, contentManager)
		{
			_closeBtn.Clicked += () => DoClose(SlotoClubArenaResult.Close);
			_learnMoreBtn.Clicked += () => MenuActiveChanged();
			_benefitsBtn.Clicked += () => MenuBenefitClicked();
			_earningPointsBtn.Clicked += () => MenuEarningPointsClicked();
			_rulesBtn.Clicked += () => MenuRulesClicked();
			_textResolver = textResolver.InitFromArt(_passPlacement, "daysCounterTxt_{0}");
		}

		/// <summary>
		/// These give the owner containers to place page content and other visuals into. They
		/// return fields set in InitializeComponents, so they read null before it runs.
		/// </summary>
		public ContainerNode PageContainer { get { return _pageContent; } }
		public ContainerNode VideoLucyContaner { get { return _videoLucyContaner; } }
		public ControlNode StaticLucyContainer { get { return _lucyContainer; } }


		/// <summary>
		/// A back press closes the popup with the same Close result as the close button.
		/// </summary>
		protected override void OnBackButton()
		{
			DoClose(SlotoClubArenaResult.Close);
		}

		#region ISlotoClubArenaView implementation

		/// <summary>
		/// Sets the learn-more checkbox back to unchecked from code. Clicking that checkbox raises
		/// MenuActiveChanged, so this lets the owner clear its checked look afterwards.
		/// </summary>
		public void ResetLearnMoreButtonState()
		{
			_learnMoreBtn.Checked = false;
		}

		/// <summary>
		/// Writes the club points into the progress bar's text node through ToCommaSeparatedString,
		/// so any formatting comes from that helper.
		/// </summary>
		public void SetProgressManiaPoints(double clubPointValue)
		{
			_clubPointsTxt.TextLineRenderer.Text = clubPointValue.ToCommaSeparatedString();
		}

		/// <summary>
		/// Narrows the double to float for the bar's numeric value. No clamping happens here, so
		/// the caller must supply a value in the range the bar expects.
		/// </summary>
		public void SetProgressValue(double progressPercent)
		{
			_progressBar.Numeric.Value = (float)progressPercent;
		}

		/// <summary>
		/// Each arena mode combines three state events: progress bar fill, logo and side visual.
		/// In-club mode uses red fill and one pass, bonus mode swaps to golden fill and two passes,
		/// and regular mode keeps red fill with the not-in-club logo and visuals.
		/// </summary>
		public void SetInClubArenaMode()
		{
			BgFill_RedFill();
			LogoContainer_InClub();
			LucyContainer_ShowOnePass();
		}

		public void SetInBonusModeArenaMode()
		{
			BgFill_GoldenFill();
			LogoContainer_InClub();
			LucyContainer_ShowTwoPasses();
		}

		public void SetRegularArenaMode()
		{
			BgFill_RedFill();
			LogoContainer_NotInClub();
			LucyContainer_ShowNotInClub();
		}

		/// <summary>
		/// The background is set apart from the arena mode methods, so callers choose both.
		/// </summary>
		public void SetInClubArenaBg()
		{
			BgContainer_ShowInClub();
		}

		public void SetRegularArenaBg()
		{
			BgContainer_ShowNotInClub();
		}

		/// <summary>
		/// Switches the central area and pass placement to their one-pass states. The title is
		/// copied from the art's own title text node rather than taken from a literal in code.
		/// </summary>
		public void ShowTitleWithOnePass()
		{
			CentralInfoArea_ShowForOnePass();
			PassPlacement_ShowOnePass();
			_titleTxt.TextLineRenderer.Text = TxtTitleTxtYOUREINTHECLUBText;
		}

		/// <summary>
		/// Does the same as the one-pass title but with the two-pass states. It also fills the
		/// bonus-mode club points and the converted coin amount.
		/// </summary>
		public void ShowTitleWithTwoPasses(int maxPasses, double earnedCoinsInBonusMode, double clubPointValueInBonusMode)
		{
			CentralInfoArea_ShowForTwoPasses();
			PassPlacement_ShowTwoPasses();
			_titleTxt.TextLineRenderer.Text = TxtTitleTxtYOUREINTHECLUBText;
			_additionalClubPointsAmountTxt.TextLineRenderer.Text = clubPointValueInBonusMode.ToCommaSeparatedString();
			_convertedCoinsAmountTxt.TextLineRenderer.Text = earnedCoinsInBonusMode.ToCommaSeparatedString();
		}

		/// <summary>
		/// For the no-pass state, the central area shows the days in club and the threshold to
		/// reach, both formatted with ToCommaSeparatedString. The title text is not touched here.
		/// </summary>
		public void ShowTitleWithoutPasses(int daysInClub, double threshold)
		{
			CentralInfoArea_ShowForNoPasses();
			PassPlacement_ShowNoPasses();
			_daysCountTxt.TextLineRenderer.Text = daysInClub.ToCommaSeparatedString();
			_txt_Reach.TextLineRenderer.Text = threshold.ToCommaSeparatedString();
		}

		/// <summary>
		/// Above one day, the day count is rounded up and passed to the resolver to get a format
		/// string, and the same value fills its {0}. For example, 2.3 days gives countDownDays 3
		/// and the format chosen for 3. At one day or less the span prints as hh:mm:ss, which shows
		/// only the Hours component, so 5 h 3 min 9 s reads 05:03:09. The colons are escaped
		/// because TimeSpan custom formats reject unescaped literal characters.
		/// </summary>
		public void UpdateSlotoClubTimer(TimeSpan endTime)
		{
			var countDownDays = Math.Ceiling(endTime.TotalDays);
			var timerText = (endTime.TotalDays > 1) ? String.Format(_textResolver.Resolve(countDownDays), countDownDays) : endTime.ToString("hh\\:mm\\:ss");
			_daysCounterTxt.TextLineRenderer.Text = timerText;
		}

		/// <summary>
		/// Showing or hiding the counter only toggles its visibility. Its text keeps whatever
		/// UpdateSlotoClubTimer last wrote.
		/// </summary>
		public void ShowSlotoClubTimer()
		{
			_daysCounterTxt.Visible = true;
		}

		public void ShowVipIndication()
		{
			VipIndication_Show();
		}

		/// <summary>
		/// Hiding posts the default state to the indication rather than a separate hide event.
		/// </summary>
		public void HideVipIndication()
		{
			VipIndication_Default();
		}

		public void HideSotoClubTimer()
		{
			_daysCounterTxt.Visible = false;
		}

		/// <summary>
		/// Highlights the menu button for the given page, with LearnHow mapped to the earning
		/// points highlight. Any other enum value leaves the highlight as it was.
		/// </summary>
		public void ShowMenuPageByType(SlotoClubArenaPage startPage)
		{
			switch(startPage)
			{
				case SlotoClubArenaPage.Benefits: { ButtonHighlight_ShowBenefitsHighlight(); break; }
				case SlotoClubArenaPage.LearnHow : { ButtonHighlight_ShowEarningPointsHighlight(); break; }
				case SlotoClubArenaPage.Rules    : { ButtonHighlight_ShowRulesHighlight(); break; }
			}
		}

		/// <summary>
		/// The flag is the menu's current state: an open menu plays the disappearance animation and
		/// a closed one plays the appearance.
		/// </summary>
		public void ShowMenuAnimation(bool isMenuOpened)
		{
			if(isMenuOpened) {
				MenuContainer_ShowDissappearence();
			} else {
				MenuContainer_ShowAppearence();
			}
		}

		#endregion

		#region auto generated

		/// <summary>
		/// Each helper posts one named event to a node's state machine. The strings must match the
		/// event names defined on that node in the scene.
		/// </summary>
		public void BgContainer_ShowInClub()
		{
			_bgContainer.PostStateMachineEvent( "ShowInClub");
		}

		public void BgContainer_ShowNotInClub()
		{
			_bgContainer.PostStateMachineEvent( "ShowNotInClub");
		}

		public void BgFill_RedFill()
		{
			_bgFill.PostStateMachineEvent( "RedFill");
		}

		public void BgFill_GoldenFill()
		{
			_bgFill.PostStateMachineEvent( "GoldenFill");
		}

		public void LogoContainer_InClub()
		{
			_logoContainer.PostStateMachineEvent( "InClub");
		}

		public void LogoContainer_NotInClub()
		{
			_logoContainer.PostStateMachineEvent( "NotInClub");
		}

		public void CentralInfoArea_ShowForNoPasses()
		{
			_centralInfoArea.PostStateMachineEvent( "ShowForNoPasses");
		}

		public void CentralInfoArea_ShowForOnePass()
		{
			_centralInfoArea.PostStateMachineEvent( "ShowForOnePass");
		}

		public void CentralInfoArea_ShowForTwoPasses()
		{
			_centralInfoArea.PostStateMachineEvent( "ShowForTwoPasses");
		}

		public void PassPlacement_ShowNoPasses()
		{
			_passPlacement.PostStateMachineEvent( "ShowNoPasses");
		}

		public void PassPlacement_ShowOnePass()
		{
			_passPlacement.PostStateMachineEvent( "ShowOnePass");
		}

		public void PassPlacement_ShowTwoPasses()
		{
			_passPlacement.PostStateMachineEvent( "ShowTwoPasses");
		}

		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}

		public void LucyContainer_ShowNotInClub()
		{
			_lucyContainer.PostStateMachineEvent( "ShowNotInClub");
		}

		public void LucyContainer_ShowOnePass()
		{
			_lucyContainer.PostStateMachineEvent( "ShowOnePass");
		}

		public void LucyContainer_ShowTwoPasses()
		{
			_lucyContainer.PostStateMachineEvent( "ShowTwoPasses");
		}

		/// <summary>
		/// MenuContainer has four states, and ShowMenuAnimation uses only the appearance and
		/// disappearance ones.
		/// </summary>
		public void MenuContainer_Hide()
		{
			_menuContainer.PostStateMachineEvent( "Hide");
		}

		public void MenuContainer_ShowAppearence()
		{
			_menuContainer.PostStateMachineEvent( "ShowAppearence");
		}

		public void MenuContainer_ShowStatic()
		{
			_menuContainer.PostStateMachineEvent( "ShowStatic");
		}

		public void MenuContainer_ShowDissappearence()
		{
			_menuContainer.PostStateMachineEvent( "ShowDissappearence");
		}

		public void EarningPointsBlink_Hide()
		{
			_earningPointsBlink.PostStateMachineEvent("hide");
		}

		public void EarningPointsBlink_Show()
		{
			_earningPointsBlink.PostStateMachineEvent("show");
		}

		public void RulesBlink_Hide()
		{
			_rulesBlink.PostStateMachineEvent("hide");
		}

		public void RulesBlink_Show()
		{
			_rulesBlink.PostStateMachineEvent("show");
		}

		/// <summary>
		/// Posts the default state, the fourth option beside the three page highlights that
		/// ShowMenuPageByType picks from.
		/// </summary>
		public void ButtonHighlight_Default()
		{
			_buttonHighlight.PostStateMachineEvent("default");
		}

		public void ButtonHighlight_ShowBenefitsHighlight()
		{
			_buttonHighlight.PostStateMachineEvent("ShowBenefitsHighlight");
		}

		public void ButtonHighlight_ShowEarningPointsHighlight()
		{
			_buttonHighlight.PostStateMachineEvent("ShowEarningPointsHighlight");
		}

		public void ButtonHighlight_ShowRulesHighlight()
		{
			_buttonHighlight.PostStateMachineEvent("ShowRulesHighlight");
		}

		public void BenefitsBtn_Up()
		{
			_benefitsBtn.PostStateMachineEvent("up");
		}

		public void EarningPointsBtn_Up()
		{
			_earningPointsBtn.PostStateMachineEvent("up");
		}

		public void RulesBtn_Up()
		{
			_rulesBtn.PostStateMachineEvent("up");
		}

		public void LearnMoreBtn_Up()
		{
			_learnMoreBtn.PostStateMachineEvent("up");
		}

		public void VipIndication_Default()
		{
			_vipIndication.PostStateMachineEvent("default");
		}

		public void VipIndication_Show()
		{
			_vipIndication.PostStateMachineEvent("show");
		}

		public void ContentClipHandler_Default()
		{
			_contentClipHandler.PostStateMachineEvent("default");
		}

		public void ContentClipHandler_NoClip()
		{
			_contentClipHandler.PostStateMachineEvent("noClip");
		}

		public void Separators_Default()
		{
			_separators.PostStateMachineEvent("default");
		}

		public void Separators_ShowSeparatorsAnimation()
		{
			_separators.PostStateMachineEvent("ShowSeparatorsAnimation");
		}

		/// <summary>
		/// Looks up every node by id, first from the scene root and then inside nodes found
		/// earlier. Each child lookup must therefore stay below the line that assigns its parent:
		/// _progressBar needs _topPanel, _bgFill needs _progressBar, and the daysCounterTxt nodes
		/// need _passPlacementtexts. Two containers share the id texts and are told apart only by
		/// searching under _centralInfoArea or _passPlacement. base.InitializeComponents runs once
		/// all fields are set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_bgContainer             = _sceneObject.FindById<ControlNode>("BgContainer");
			_topPanel                = _sceneObject.FindById<ContainerNode>("TopPanel");
			_closeBtn                = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_lucyContainer           = _sceneObject.FindById<ControlNode>("LucyContainer");
			_videoLucyContaner       = _sceneObject.FindById<ContainerNode>("VideoLucyContaner");
			_learnMoreMenuContainer  = _sceneObject.FindById<ContainerNode>("LearnMoreMenuContainer");
			_vipIndication           = _sceneObject.FindById<ControlNode>("vipIndication");
			_contentClipHandler      = _sceneObject.FindById<ControlNode>("ContentClipHandler");
			_separators              = _sceneObject.FindById<ControlNode>("Separators");
			_progressBar             = _topPanel.FindById<ProgressBarNode>("ProgressBar");
			_logoContainer           = _topPanel.FindById<ControlNode>("LogoContainer");
			_centralInfoArea         = _topPanel.FindById<ControlNode>("CentralInfoArea");
			_passPlacement           = _topPanel.FindById<ControlNode>("PassPlacement");
			_menuContainer           = _learnMoreMenuContainer.FindById<ControlNode>("MenuContainer");
			_learnMoreBtn            = _learnMoreMenuContainer.FindById<CheckBoxNode>("LearnMoreBtn");
			_txt_CLUB_BENEFITS_ARE_EVEN_BETER_WITH = _vipIndication.FindById<BitmapTextNode>("txt_CLUB_BENEFITS_ARE_EVEN_BETER_WITH");
			_pageContent             = _contentClipHandler.FindById<ContainerNode>("PageContent");
			_bgFill                  = _progressBar.FindById<ControlNode>("BgFill");
			_clubPointsTxt           = _progressBar.FindById<BitmapTextNode>("ClubPointsTxt");
			_daysCountTxt            = _centralInfoArea.FindById<BitmapTextNode>("DaysCountTxt");
			_txt_Reach               = _centralInfoArea.FindById<BitmapTextNode>("txt_Reach");
			_txt_Keep_playing_to_get_your_2nd_Pass = _centralInfoArea.FindById<BitmapTextNode>("txt_Keep_playing_to_get_your_2nd_Pass");
			_titleTxt                = _centralInfoArea.FindById<BitmapTextNode>("TitleTxt");
			_txt_With_2_Passes__your_Club_Points_turn_into_Coins = _centralInfoArea.FindById<BitmapTextNode>("txt_With_2_Passes__your_Club_Points_turn_into_Coins");
			_convertedCoinsAmountTxt = _centralInfoArea.FindById<BitmapTextNode>("ConvertedCoinsAmountTxt");
			_additionalClubPointsAmountTxt = _centralInfoArea.FindById<BitmapTextNode>("AdditionalClubPointsAmountTxt");
			_daysCounterTxt          = _passPlacement.FindById<BitmapTextNode>("DaysCounterTxt");
			_earningPointsBlink      = _menuContainer.FindById<ControlNode>("EarningPointsBlink");
			_rulesBlink              = _menuContainer.FindById<ControlNode>("RulesBlink");
			_buttonHighlight         = _menuContainer.FindById<ControlNode>("ButtonHighlight");
			_benefitsBtn             = _menuContainer.FindById<ButtonNode>("BenefitsBtn");
			_earningPointsBtn        = _menuContainer.FindById<ButtonNode>("EarningPointsBtn");
			_rulesBtn                = _menuContainer.FindById<ButtonNode>("RulesBtn");
			_centralInfoAreatexts    = _centralInfoArea.FindById<ContainerNode>("texts");
			_passPlacementtexts      = _passPlacement.FindById<ContainerNode>("texts");
			_txt_TitleTxt_YOURE_IN_THE_CLUB = _centralInfoAreatexts.FindById<BitmapTextNode>("txt_TitleTxt_YOURE_IN_THE_CLUB");
			_daysCounterTxt_one      = _passPlacementtexts.FindById<BitmapTextNode>("daysCounterTxt_one");
			_daysCounterTxt_other    = _passPlacementtexts.FindById<BitmapTextNode>("daysCounterTxt_other");
			_daysCounterTxt_many     = _passPlacementtexts.FindById<BitmapTextNode>("daysCounterTxt_many");
			_daysCounterTxt_few      = _passPlacementtexts.FindById<BitmapTextNode>("daysCounterTxt_few");
			_daysCounterTxt_two      = _passPlacementtexts.FindById<BitmapTextNode>("daysCounterTxt_two");
			_daysCounterTxt_zero     = _passPlacementtexts.FindById<BitmapTextNode>("daysCounterTxt_zero");
			// FindAllById collects every node with the given id under the highlight rather than a
			// single one, hence the collection fields.
			_buttonHighlighttxt_CLUB_BENEFITS = _buttonHighlight.FindAllById<BitmapTextNode>("txt_CLUB_BENEFITS");
			_buttonHighlighttxt_RULES = _buttonHighlight.FindAllById<BitmapTextNode>("txt_RULES");
			_buttonHighlighttxt_EARNING_POINTS = _buttonHighlight.FindAllById<BitmapTextNode>("txt_EARNING_POINTS");
			base.InitializeComponents();
		}

		/// <summary>
		/// These read the visual text each art node holds. The title property feeds
		/// ShowTitleWithOnePass and ShowTitleWithTwoPasses.
		/// </summary>
		public string TxtTitleTxtYOUREINTHECLUBText { get { return _txt_TitleTxt_YOURE_IN_THE_CLUB.GetVisualText(); } }

		public string DaysCounterTxtOneText { get { return _daysCounterTxt_one.GetVisualText(); } }

		public string DaysCounterTxtOtherText { get { return _daysCounterTxt_other.GetVisualText(); } }

		public string DaysCounterTxtManyText { get { return _daysCounterTxt_many.GetVisualText(); } }

		public string DaysCounterTxtFewText { get { return _daysCounterTxt_few.GetVisualText(); } }

		public string DaysCounterTxtTwoText { get { return _daysCounterTxt_two.GetVisualText(); } }

		public string DaysCounterTxtZeroText { get { return _daysCounterTxt_zero.GetVisualText(); } }

		/// <summary>
		/// Public node fields filled by InitializeComponents. They are null until it runs, and the
		/// constructor and every view method read them.
		/// </summary>
		public ControlNode                    _bgContainer;
		public ContainerNode                  _topPanel;
		public ButtonNode                     _closeBtn;
		public ControlNode                    _lucyContainer;
		public ContainerNode                  _videoLucyContaner;
		public ContainerNode                  _learnMoreMenuContainer;
		public ControlNode                    _vipIndication;
		public ControlNode                    _contentClipHandler;
		public ControlNode                    _separators;
		public ProgressBarNode                _progressBar;
		public ControlNode                    _logoContainer;
		public ControlNode                    _centralInfoArea;
		public ControlNode                    _passPlacement;
		public ControlNode                    _menuContainer;
		public CheckBoxNode                   _learnMoreBtn;
		public BitmapTextNode                 _txt_CLUB_BENEFITS_ARE_EVEN_BETER_WITH;
		public ContainerNode                  _pageContent;
		public ControlNode                    _bgFill;
		public BitmapTextNode                 _clubPointsTxt;
		public BitmapTextNode                 _daysCountTxt;
		public BitmapTextNode                 _txt_Reach;
		public BitmapTextNode                 _txt_Keep_playing_to_get_your_2nd_Pass;
		public BitmapTextNode                 _titleTxt;
		public BitmapTextNode                 _txt_With_2_Passes__your_Club_Points_turn_into_Coins;
		public BitmapTextNode                 _convertedCoinsAmountTxt;
		public BitmapTextNode                 _additionalClubPointsAmountTxt;
		public BitmapTextNode                 _daysCounterTxt;
		public ControlNode                    _earningPointsBlink;
		public ControlNode                    _rulesBlink;
		public ControlNode                    _buttonHighlight;
		public ButtonNode                     _benefitsBtn;
		public ButtonNode                     _earningPointsBtn;
		public ButtonNode                     _rulesBtn;
		public ContainerNode                  _centralInfoAreatexts;
		public ContainerNode                  _passPlacementtexts;
		public BitmapTextNode                 _txt_TitleTxt_YOURE_IN_THE_CLUB;
		public BitmapTextNode                 _daysCounterTxt_one;
		public BitmapTextNode                 _daysCounterTxt_other;
		public BitmapTextNode                 _daysCounterTxt_many;
		public BitmapTextNode                 _daysCounterTxt_few;
		public BitmapTextNode                 _daysCounterTxt_two;
		public BitmapTextNode                 _daysCounterTxt_zero;
		public IReadOnlyCollection<BitmapTextNode> _buttonHighlighttxt_CLUB_BENEFITS;
		public IReadOnlyCollection<BitmapTextNode> _buttonHighlighttxt_RULES;
		public IReadOnlyCollection<BitmapTextNode> _buttonHighlighttxt_EARNING_POINTS;
		#endregion
	}
}
