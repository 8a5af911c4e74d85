/*
 * Drives a two-tab payment popup: a coins tab of six selectable purchase rows and a boosters tab
 * of booster scenes laid out side by side in a scroll area. The constructor turns button and
 * checkbox clicks into public events; the Initialize* methods fill each tab from data passed in.
 * Some state is shared, so call order matters. _selectedIndex decides which row is checked, what
 * the bottom status-points text says, what Buy Coins sends and what the coins tooltip shows.
 * _isTrsOn, set by InitializeCoinsTabTrs, changes the text CheckRadio writes, and a custom coins
 * background loaded before InitializeCoinsTab blanks the discount texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Boosters.Views;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Payment.Scene.Views;
using BRITEVEX.Shared.Boosters.Payment.Utils;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Utils;
using BRITEVEX.Shared.TotalRewardsSocial.UI;

namespace BRITEVEX.Shared.Payments.View
{
	using Option = global::BRITEVEX.Shared.Payments.Model.Option<string>;
	
	[SceneResource("Popups/PaymentPage/scenePaymentPage@.object")]
	public class PaymentPagePopup : Popup<Unit>, IBenefitContainer
	{
	    /// <summary>
	    /// Stagger step for booster scenes, multiplied by a scene's position: position 0 gets 0,
	    /// position 1 gets 100, position 2 gets 200.
	    /// </summary>
	    private const int ButtonsAnimationDelay = 100;
	    /// <summary>
	    /// Generic bottom text, used when status points are off and always on the boosters tab.
	    /// </summary>
	    private const string GetStatusPointsMessage = "Get Status Points";
	    
	    /// <summary>
	    /// Fixes the left-to-right order of booster scenes; a booster group whose type is not
	    /// listed here never gets a scene.
	    /// </summary>
	    private readonly BoosterTypes[] _boostersOrder = {BoosterTypes.LevelBlast, BoosterTypes.WhiteWedgeBonanza};

	    /// <summary>
	    /// One custom background per tab, each kept for the popup's lifetime so
	    /// TrySetCustomBackground can see an image is already loaded and not fetch it again.
	    /// </summary>
	    private readonly WebImageSceneObject _customCoinsBackground;
	    private readonly WebImageSceneObject _customBoostersBackground;

		/// <summary>
		/// Coins rows keyed 0 to 5, where key i is Checkbox(i+1); _selectedIndex and the option
		/// list passed in both index into this map.
		/// </summary>
		private readonly Dictionary<int, OptionLine> _optionLines;
	    private readonly BenefitsTooltip _benefitTooltip;
	    private readonly UIFactory _uiFactory;
	    private readonly Navigator _navigator;
	    private readonly NavigationStack _navigationStack;
	    private readonly IThreadEnvironment _threadEnvironment;

	    /// <summary>
	    /// The events start with no-op handlers, so raising them needs no null check even when
	    /// nobody has subscribed.
	    /// </summary>
	    public event Action<Option<BoostersData>> BuyBoosterClicked = x => { };
	    public event Action<string> BoosterInfoClicked = x => { };
		public event Action CoinsTabClicked = () => { };
	    public event Action BoostersTabClicked = () => { };
		public event Action<Option> BuyCoinsClicked = x => { };
		public event Action GetMoreBtnClicked = () => { };
		public event Action TellMeClicked = () => { };

		/// <summary>
		/// Starts at 0, so row 0 counts as selected until a default option or a click moves it.
		/// </summary>
		private int _selectedIndex;
		/// <summary>
		/// Set by SetCustomBackgroundToCoinsTab; it only affects discount texts written by later
		/// InitializeCoinsTab calls.
		/// </summary>
		private bool _isCustomBackgroundOnCoinsTab;
		/// <summary>
		/// Stays false until InitializeCoinsTabTrs runs, so earlier selections show the generic
		/// status-points text.
		/// </summary>
		private bool _isTrsOn;
	
		/// <summary>
		/// Subscribes to component fields such as _coinsTabBtn, so those must already be resolved
		/// by InitializeComponents when this body runs.
		/// </summary>
		public PaymentPagePopup(SceneObject rootSceneObject, WebImageLoader webImageLoader,
            UIFactory uiFactory, Navigator navigator, NavigationStack navigationStack) : base(rootSceneObject)
		{
		    _uiFactory = uiFactory;
		    _navigator = navigator;
		    _navigationStack = navigationStack;
            // Kept so WithTouchHook can hand the game thread to TouchHook.Apply.
            _threadEnvironment = rootSceneObject.Game.Platform.GameThreadEnvironment;
			
			_customCoinsBackground = new WebImageSceneObject(Game, webImageLoader);
		    _customBoostersBackground = new WebImageSceneObject(Game, webImageLoader);

			_coinsTabBtn.Clicked += () => CoinsTabClicked();
		    _boostersTabBtn.Clicked += () => BoostersTabClicked();
			
			_closeBtn.Clicked += () => DoClose(Unit.Nothing);
			_buyCoinsBtn.Clicked += OnBuyCoinsBtnClicked;
			
			_optionLines = new Dictionary<int, OptionLine>();
			_optionLines.Add(0, new OptionLine(){Radio = _checkbox1, Amount = _checkbox1ContentAmountText, Discount = _checkbox1ContentPercentText, Total = _checkbox1ContentTotalText, Price = _checkbox1ContentPriceText});
			_optionLines.Add(1, new OptionLine(){Radio = _checkbox2, Amount = _checkbox2ContentAmountText, Discount = _checkbox2ContentPercentText, Total = _checkbox2ContentTotalText, Price = _checkbox2ContentPriceText});
			_optionLines.Add(2, new OptionLine(){Radio = _checkbox3, Amount = _checkbox3ContentAmountText, Discount = _checkbox3ContentPercentText, Total = _checkbox3ContentTotalText, Price = _checkbox3ContentPriceText});
			_optionLines.Add(3, new OptionLine(){Radio = _checkbox4, Amount = _checkbox4ContentAmountText, Discount = _checkbox4ContentPercentText, Total = _checkbox4ContentTotalText, Price = _checkbox4ContentPriceText});
			_optionLines.Add(4, new OptionLine(){Radio = _checkbox5, Amount = _checkbox5ContentAmountText, Discount = _checkbox5ContentPercentText, Total = _checkbox5ContentTotalText, Price = _checkbox5ContentPriceText});
			_optionLines.Add(5, new OptionLine(){Radio = _checkbox6, Amount = _checkbox6ContentAmountText, Discount = _checkbox6ContentPercentText, Total = _checkbox6ContentTotalText, Price = _checkbox6ContentPriceText});

			// Each checkbox passes its own row key, which matches the keys registered in
			// _optionLines above.
			_checkbox1.Clicked += () => CheckRadioClicked(0);
			_checkbox2.Clicked += () => CheckRadioClicked(1);
			_checkbox3.Clicked += () => CheckRadioClicked(2);
			_checkbox4.Clicked += () => CheckRadioClicked(3);
			_checkbox5.Clicked += () => CheckRadioClicked(4);
			_checkbox6.Clicked += () => CheckRadioClicked(5);

            _getMoreBtn.Clicked += () => GetMoreBtnClicked();
		    _tellMeBtn.Clicked += () => TellMeClicked();
            // The single tooltip instance, reused by ShowBenefitTooltip and filled by
            // ApplyBenefits.
            _benefitTooltip = uiFactory.CreateAndInitialize<BenefitsTooltip>();
		    _tooltipContainer.AddChild(_benefitTooltip);
		}

	    public void ApplyBenefits(BenefitType[] benefits)
	    {
	        _benefitTooltip.ApplyBenefits(benefits);
	    }

	    /// <summary>
	    /// Builds one scene per booster group in _boostersOrder order and forwards each scene's buy
	    /// and info clicks as this popup's events. The scroll width comes from every group passed
	    /// in, but only listed types get a scene. With both types present, LevelBlast sits at
	    /// position 0 and WhiteWedgeBonanza at 1. With only WhiteWedgeBonanza present, it takes
	    /// position 0.
	    /// </summary>
	    public void InitializeBoostersTab(IEnumerable<IGrouping<BoosterTypes, Option<BoostersData>>> boosters,
	        BoostersRepository activeBoosters, Stream stream)
	    {
	        var scrollArea = CreateScrollArea(boosters);
	        var pos = 0;

            // Loops over the fixed order, not over the input, so the input order does not affect
            // the layout.
            for (var i = 0; i < _boostersOrder.Count(); i++)
	        {
                var booster = boosters.FirstOrDefault(b => b.Key == _boostersOrder[i]);

	            // A type with no group gives null and is skipped without using up a position.
	            if(booster == null) continue;
                
	            // pos only advances for scenes that are created, so positions stay packed with no
	            // gaps.
	            var boosterScene = CreateBoosterScene(booster, stream, activeBoosters, pos++);
                boosterScene.BuyButtonClicked += c => BuyBoosterClicked(c);
                boosterScene.InfoClicked += s => BoosterInfoClicked(s);
	            scrollArea.AddContent(boosterScene);
	        }
	        _boostersContainer.AddChild(scrollArea);
	    }

	    /// <summary>
	    /// Unlike the coins tab, the bottom text here is always the generic message, even when
	    /// status points are on.
	    /// </summary>
	    public void InitializeBoostersTrs(int userLevel, LoyaltyStatus loyaltyStatus, bool isTrsOn)
	    {
	        InitializeLevelTrs(userLevel, loyaltyStatus, isTrsOn);

            _statusPointsBottomTxt.Text = GetStatusPointsMessage;

	        if (isTrsOn)
	        {
                _trsIcon.PostStateMachineEvent(loyaltyStatus.ToState());
	        }
	        else
	        {
	            TrsIcon_ShowUnderMaintenance();
	        }
	    }

	    /// <summary>
	    /// Passes no default background to remove, so the boosters tab's existing children stay
	    /// under the custom image.
	    /// </summary>
	    public Task<bool> SetCustomBackgroundToBoostersTab(string url)
		{
		    return TrySetCustomBackground(_customBoostersBackground, url, _boostersBackground);
		}
		
		/// <summary>
		/// The arrow added here is the same instance HideBoostersTutorial must be given to remove
		/// it.
		/// </summary>
		public void ShowBoostersTutorial(BoostersTutorialArrow arrow)
		{
		    arrow.ForPaymentPage();
            _tutorialArrowContainer.AddChild(arrow);
            BlackAreaForTutorial_ShowElement();
            BoostersTextModes_ShowTutorialMode();
		}

		public void HideBoostersTutorial(BoostersTutorialArrow arrow)
		{
		    _tutorialArrowContainer.RemoveChild(arrow);
		    BlackAreaForTutorial_HideElement();
		    BoostersTextModes_ShowNormalMode();
		}

	    /// <summary>
	    /// Makes a throwaway BoosterScene only to read one scene's width, and the using block
	    /// disposes it. Example: width 300 and 2 groups give 600. In an 800-wide container that is
	    /// narrower, so scrolling is turned off and the area is centred at x = (800 − 600) / 2 =
	    /// 100. At 800 or wider, the default scrolling stays and x stays 0.
	    /// </summary>
	    private ScrollArea CreateScrollArea(IEnumerable<IGrouping<BoosterTypes, Option<BoostersData>>> boosters)
	    {
	        int boosterSceneWidth;

            using (var boosterScene = _uiFactory.CreateAndInitialize<BoosterScene>())
	        {
                boosterSceneWidth = boosterScene.Model.Size.Width * boosters.Count();
	        }

	        var scrollArea = new ScrollArea(Game, new Size(boosterSceneWidth, _boostersContainer.Model.Size.Height));

	        var x = 0;

	        if (boosterSceneWidth < _boostersContainer.Model.Size.Width)
	        {
	            scrollArea.ScrollBehaviour = new NoScrollBehavior();
				x = (_boostersContainer.Model.Size.Width - boosterSceneWidth) / 2;
	        }

	        scrollArea.Model.Position = new Vector2D(x, 0);

	        return scrollArea;
	    }

	    /// <summary>
	    /// Each scene gets its group and an animation delay of pos × 100, plus the active booster
	    /// state when the repository has that type. It is placed at width × pos, so with width 300,
	    /// position 2 starts at x 600.
	    /// </summary>
	    private BoosterScene CreateBoosterScene(IGrouping<BoosterTypes, Option<BoostersData>> booster,
	        Stream stream, BoostersRepository activeBoosters, int pos)
	    {
	        var boosterScene = _uiFactory.CreateAndInitialize<BoosterScene>()
	            .With(booster, pos * ButtonsAnimationDelay)
	            .With(stream);

	        if (activeBoosters.ContainsKey(booster.Key))
	        {
	            boosterScene = boosterScene.With(activeBoosters[booster.Key]);
	        }

	        boosterScene.Model.Position = new Vector2D(boosterScene.Model.Size.Width * pos, 0);
	        
	        return boosterScene;
	    }

	    /// <summary>
	    /// Fills the tooltip for the active tab, shows it with the dim area, and hides both once
	    /// TouchHook.Apply completes. Because this is async void, callers cannot await it or catch
	    /// its exceptions. On the coins tab the selected row's status points are used, and the
	    /// second argument is true when status points are off. If _selectedIndex is not a row key,
	    /// the coins content is left as it was.
	    /// </summary>
	    public async void ShowBenefitTooltip(PaymentPageTabs activeTab, bool isTrsOn)
	    {
	        switch (activeTab)
	        {
	            case PaymentPageTabs.Coins:
	                if (_optionLines.TryGetValue(_selectedIndex, out OptionLine selectedOptionLine))
	                {
	                    _benefitTooltip.ApplyTotalRewardsSocialView(selectedOptionLine.Option.srPoints, !isTrsOn);
	                }
	                break;
	            case PaymentPageTabs.Boosters:
	                _benefitTooltip.ApplyTotalRewardSocialForBoosters();
	                break;
	        }

	        await WithTouchHook(() =>
	        {
	            _benefitTooltip.Tooltip_ShowElements();
	            BlackArea_ShowElement();
	        }, () =>
	        {
	            _benefitTooltip.Tooltip_HideElements();
	            BlackArea_HideElement();
	        });
	    }

		/// <summary>
		/// Fills at most six rows: with eight options only the first six are shown, and with three,
		/// rows 3 to 5 keep their earlier contents. Example: multiplier 2 and basicCoins 1000 give
		/// an amount of 2000, passed to ToCommaSeparatedString. A cost of 4.9 shows as "$4.90",
		/// always with a dot because the format uses invariant culture.
		/// </summary>
		public void InitializeCoinsTab(List<Option> options, double multiplier)
		{
			for (var i = 0; i < Math.Min(options.Count, _optionLines.Count); i++)
			{
				if (_optionLines.TryGetValue(i, out OptionLine line))
				{
					var option = options[i];
					
					line.Option = option;
					line.Amount.Text = (multiplier * option.basicCoins).ToCommaSeparatedString();
					// The discount is blank when a custom coins background is loaded. It shows "-"
					// for discounts within 1e-5 of zero, so rounding noise such as 0.000001 counts
					// as none; otherwise the formatted number is followed by "%".
					line.Discount.Text = _isCustomBackgroundOnCoinsTab ? string.Empty : 
						Math.Abs(option.discountPercentage) < 1e-5f ? "-" : option.discountPercentage.ToCommaSeparatedString() + "%";
	                line.Total.Text = option.quantity.ToCommaSeparatedString();
					line.Price.Text = "$" + option.cost.ToString("F2", CultureInfo.InvariantCulture);
				    // Stored on the row rather than displayed; CheckRadio puts it in the bottom
				    // text when status points are on.
				    line.TRSPoints = "+"+option.srPoints.ToCommaSeparatedString() +" Status Points";
					
					// Selects as it goes, so if several options are marked default, the last one
					// within the first six wins.
					if (option.defaultOption)
					{
						CheckRadioClicked(i);
					}
				}
			}
		}

	    /// <summary>
	    /// _isTrsOn is set before CheckRadio runs at the end, so re-checking the current row
	    /// rewrites the bottom text in the new mode. With status points on, the bottom text comes
	    /// only from that CheckRadio call.
	    /// </summary>
	    public void InitializeCoinsTabTrs(int userLevel, LoyaltyStatus loyaltyStatus, bool isTrsOn)
	    {
	        _isTrsOn = isTrsOn;

            InitializeLevelTrs(userLevel, loyaltyStatus, isTrsOn);

	        if (isTrsOn)
	        {
                _trsIcon.PostStateMachineEvent(loyaltyStatus.ToState());
	        }
	        else
	        {
	            TrsIcon_ShowUnderMaintenance();
                _statusPointsBottomTxt.Text = GetStatusPointsMessage;
	        }
	        CheckRadio(_selectedIndex);
	    }

		/// <summary>
		/// The result is stored so that later InitializeCoinsTab calls blank the discount texts. On
		/// a successful load the default background sprite is removed and disposed.
		/// </summary>
		public async Task<bool> SetCustomBackgroundToCoinsTab(string url)
		{
		    _isCustomBackgroundOnCoinsTab = await TrySetCustomBackground(_customCoinsBackground, url, _background,
		        _sceneObject, _backgroundDefault);

		    return _isCustomBackgroundOnCoinsTab;
		}
		
		/// <summary>
		/// Content is unloaded only on an explicit dispose, before the base class tears down the
		/// scene.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ContentManager.UnLoad();
			}
			
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The back button closes exactly like the close button, with Unit.Nothing as the result.
		/// </summary>
		protected override void OnBackButton()
		{
			DoClose(Unit.Nothing);
		}

		/// <summary>
		/// Runs show, waits for TouchHook.Apply to complete, then runs hide, so the shown elements
		/// stay visible for the whole wait.
		/// </summary>
		protected async Task WithTouchHook(Action show, Action hide)
		{
			show();
			await TouchHook.Apply("MegaBonusScreen", _navigator, _navigationStack, _threadEnvironment);
			hide();
		}
		
		/// <summary>
		/// Sends the option bound to the selected row; if _selectedIndex is not a row key, nothing
		/// is raised.
		/// </summary>
		private void OnBuyCoinsBtnClicked()
		{
			if (_optionLines.TryGetValue(_selectedIndex, out OptionLine line))
			{
				BuyCoinsClicked(line.Option);
			}
		}
		
		private void CheckRadioClicked(int index)
		{
			CheckRadio(index);
		}
		
		/// <summary>
		/// Unchecks the old row, records the new index, then checks the new row and updates the
		/// bottom text. Example: moving from 2 to 4 clears row 2, sets row 4 down and shows "Get "
		/// plus row 4's status-points string. An index with no row still becomes _selectedIndex,
		/// leaving nothing checked and Buy Coins inactive.
		/// </summary>
		private void CheckRadio(int index)
		{
			if (_optionLines.TryGetValue(_selectedIndex, out OptionLine line))
			{
				line.Radio.Down = false;
			}
			
			_selectedIndex = index;

			if (_optionLines.TryGetValue(_selectedIndex, out line))
			{
				line.Radio.Down = true;

			    // The interpolated string ends with a space after the status-points label.
			    _statusPointsBottomTxt.Text = _isTrsOn ? $"Get {line.TRSPoints} " : GetStatusPointsMessage;
			}
		}

	    /// <summary>
	    /// With status points on and level 12, this writes "Level 12 | " followed by the status
	    /// name; with them off, just "Level 12".
	    /// </summary>
	    private void InitializeLevelTrs(int userLevel, LoyaltyStatus loyaltyStatus, bool isTrsOn)
	    {
	        _levelTxt.Text = isTrsOn ? $"Level {userLevel} | {loyaltyStatus.ToStatusName()}" : $"Level {userLevel}";
	    }

	    /// <summary>
	    /// Returns false for a null or empty URL without touching the scene. It returns true at
	    /// once when the image stream already holds data, and nothing is re-added then. Otherwise
	    /// it loads the image and, on success, moves the scene changes to the game thread. The
	    /// default background is removed only when both removeFrom and defaultBackground are given,
	    /// and it is disposed, not kept.
	    /// </summary>
	    private async Task<bool> TrySetCustomBackground(WebImageSceneObject webImageScene, string backgroundUrl, SceneObject addTo,
			SceneObject removeFrom = null, SceneObject defaultBackground = null)
		{
		    if (string.IsNullOrEmpty(backgroundUrl))
		    {
		        return false;
		    }

			if (webImageScene.Stream != null && webImageScene.Stream.Length > 0)
			{
			    return true;
			}

			var loaded = await webImageScene.LoadImageAsync(backgroundUrl);

		    if (loaded)
		    {
		        ContextMarshaller.Marshal(addTo.Game.Platform.GameThreadEnvironment, () =>
		        {
		            if (removeFrom != null && defaultBackground != null)
		            {
		                removeFrom.RemoveChild(defaultBackground, ComponentRemoveMode.Dispose);
		            }

		            addTo.AddChild(webImageScene);
		        });
		    }

		    return loaded;
		}

		#region Events methods
		
		
		/// <summary>
		/// Each method below posts one named event to a scene child's state machine; the name must
		/// match a transition defined in the scene asset, or the post has no visible effect.
		/// </summary>
		public void Page_ShowBoosters()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBoosters"));
		}
		
		public void Page_ShowCoins()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>("ShowCoins"));
		}
		
		public void Page_ShowAB()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>("ShowAB"));
		}
		
		public void BottomBenefitsPanel_ShowElements()
		{
			_bottomBenefitsPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElements"));
		}
		
		public void BottomBenefitsPanel_HideElements()
		{
			_bottomBenefitsPanel.StateMachine.PostEvent(new ParamEvent<FastString>("HideElements"));
		}
		
		public void BlackAreaForTutorial_ShowElement()
		{
			_blackAreaForTutorial.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}
		
		public void BlackAreaForTutorial_HideElement()
		{
			_blackAreaForTutorial.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}
		
		public void GetMoreBtnContainer_ShowElement()
		{
			_getMoreBtnContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}
		
		public void GetMoreBtnContainer_HideElement()
		{
			_getMoreBtnContainer.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}
		
		public void BlackArea_ShowElement()
		{
			_blackArea.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}
		
		public void BlackArea_HideElement()
		{
			_blackArea.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}
		
		public void BoostersTextModes_ShowNormalMode()
		{
			_boostersTextModes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowNormalMode"));
		}
		
		public void BoostersTextModes_ShowTutorialMode()
		{
			_boostersTextModes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTutorialMode"));
		}
		
		public void Checkbox6Content_ShowSelected()
		{
			_checkbox6Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSelected"));
		}
		
		public void Checkbox6Content_ShowDefault()
		{
			_checkbox6Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}
		
		public void Checkbox5Content_ShowSelected()
		{
			_checkbox5Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSelected"));
		}
		
		public void Checkbox5Content_ShowDefault()
		{
			_checkbox5Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}
		
		public void Checkbox4Content_ShowSelected()
		{
			_checkbox4Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSelected"));
		}
		
		public void Checkbox4Content_ShowDefault()
		{
			_checkbox4Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}
		
		public void Checkbox3Content_ShowSelected()
		{
			_checkbox3Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSelected"));
		}
		
		public void Checkbox3Content_ShowDefault()
		{
			_checkbox3Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}
		
		public void Checkbox2Content_ShowSelected()
		{
			_checkbox2Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSelected"));
		}
		
		public void Checkbox2Content_ShowDefault()
		{
			_checkbox2Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}
		
		public void Checkbox1Content_ShowSelected()
		{
			_checkbox1Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSelected"));
		}
		
		public void Checkbox1Content_ShowDefault()
		{
			_checkbox1Content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}
		
		/// <summary>
		/// InitializeCoinsTabTrs and InitializeBoostersTrs post loyaltyStatus.ToState() straight to
		/// the icon instead of calling these per-tier methods; only the maintenance one is used in
		/// this file.
		/// </summary>
		public void TrsIcon_ShowDiamond()
		{
			_trsIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
		}
		
		public void TrsIcon_ShowGold()
		{
			_trsIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
		}
		
		public void TrsIcon_ShowPlatinum()
		{
			_trsIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
		}
		
		public void TrsIcon_ShowSilver()
		{
			_trsIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
		}
		
		public void TrsIcon_ShowUnderMaintenance()
		{
			_trsIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowUnderMaintenance"));
		}
		
		public void TrsIcon_ShowBronze()
		{
			_trsIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
		}
		
		public void TrsIcon_ShowRoyalDiamond()
		{
			_trsIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
		}
		#endregion
		
		
		
		
		#region Components
		/// <summary>
		/// All component fields are filled by InitializeComponents from ids in the scene asset.
		/// </summary>
		protected SceneObject _page;
		protected Button _boostersTabBtn;
		protected SceneObject _tutorialArrowContainer;
		protected SceneObject _bottomBenefitsPanel;
		protected SceneObject _blackAreaForTutorial;
		protected SceneObject _tooltipContainer;
		protected SceneObject _getMoreBtnContainer;
		protected SceneObject _blackArea;
		protected SceneObject _boostersTextModes;
		protected Button _closeBtn;
		protected SceneObject _boostersContainer;
		protected Button _buyCoinsBtn;
		protected Button _coinsTabBtn;
		protected CheckBox _checkbox6;
		protected CheckBox _checkbox5;
		protected TextSceneObject _collectGiftsText;
		protected CheckBox _checkbox4;
		protected CheckBox _checkbox3;
		protected SceneObject _boostersBackground;
		protected CheckBox _checkbox2;
		protected CheckBox _checkbox1;
		protected SceneObject _background;
		protected SpriteSceneObject _backgroundDefault;
		protected TextSceneObject _statusPointsBottomTxt;
		protected TextSceneObject _levelTxt;
		protected SceneObject _trsIcon;
		protected TextSceneObject _coinsText;
		protected TextSceneObject _infoTxtCollectAll;
		protected Button _tellMeBtn;
		protected Button _getMoreBtn;
		protected TextSceneObject _boostersTextModesCollectGiftsText;
		protected SceneObject _checkbox6Content;
		protected SceneObject _checkbox5Content;
		protected SceneObject _checkbox4Content;
		protected SceneObject _checkbox3Content;
		protected SceneObject _checkbox2Content;
		protected SceneObject _checkbox1Content;
		protected TextSceneObject _checkbox6ContentCurrencyTxt;
		protected TextSceneObject _checkbox5ContentCurrencyTxt;
		protected TextSceneObject _checkbox4ContentCurrencyTxt;
		protected TextSceneObject _checkbox3ContentCurrencyTxt;
		protected TextSceneObject _checkbox2ContentCurrencyTxt;
		protected TextSceneObject _checkbox1ContentCurrencyTxt;
		protected TextSceneObject _checkbox6ContentTotalText;
		protected TextSceneObject _checkbox5ContentTotalText;
		protected TextSceneObject _checkbox4ContentTotalText;
		protected TextSceneObject _checkbox3ContentTotalText;
		protected TextSceneObject _checkbox2ContentTotalText;
		protected TextSceneObject _checkbox1ContentTotalText;
		protected TextSceneObject _checkbox6ContentAmountText;
		protected TextSceneObject _checkbox5ContentAmountText;
		protected TextSceneObject _checkbox4ContentAmountText;
		protected TextSceneObject _checkbox3ContentAmountText;
		protected TextSceneObject _checkbox2ContentAmountText;
		protected TextSceneObject _checkbox1ContentAmountText;
		protected TextSceneObject _checkbox6ContentPriceText;
		protected TextSceneObject _checkbox5ContentPriceText;
		protected TextSceneObject _checkbox4ContentPriceText;
		protected TextSceneObject _checkbox3ContentPriceText;
		protected TextSceneObject _checkbox2ContentPriceText;
		protected TextSceneObject _checkbox1ContentPriceText;
		protected TextSceneObject _checkbox6ContentPercentText;
		protected TextSceneObject _checkbox5ContentPercentText;
		protected TextSceneObject _checkbox4ContentPercentText;
		protected TextSceneObject _checkbox3ContentPercentText;
		protected TextSceneObject _checkbox2ContentPercentText;
		protected TextSceneObject _checkbox1ContentPercentText;

		/// <summary>
		/// Lookups follow the scene hierarchy, so each parent is resolved before anything searched
		/// inside it: _page first, then _bottomBenefitsPanel, _getMoreBtnContainer,
		/// _boostersTextModes and the checkboxes, then each checkbox's Content. The id
		/// CollectGiftsText is looked up twice, once under the page and once under
		/// _boostersTextModes, and the two lookups fill two separate fields.
		/// </summary>
		protected override void InitializeComponents()
		{
		    _page = _sceneObject.FindById<SceneObject>(FastString.Make("Page"));
			_boostersTabBtn = _page.FindById<Button>(FastString.Make("BoostersTabBtn"));
			_tutorialArrowContainer = _page.FindById<SceneObject>(FastString.Make("TutorialArrowContainer"));
			_bottomBenefitsPanel = _page.FindById<SceneObject>(FastString.Make("BottomBenefitsPanel"));
			_blackAreaForTutorial = _page.FindById<SceneObject>(FastString.Make("BlackAreaForTutorial"));
			_tooltipContainer = _page.FindById<SceneObject>(FastString.Make("TooltipContainer"));
			_getMoreBtnContainer = _page.FindById<SceneObject>(FastString.Make("GetMoreBtnContainer"));
			_blackArea = _page.FindById<SceneObject>(FastString.Make("BlackArea"));
			_boostersTextModes = _page.FindById<SceneObject>(FastString.Make("BoostersTextModes"));
			_closeBtn = _page.FindById<Button>(FastString.Make("CloseBtn"));
			_boostersContainer = _page.FindById<SceneObject>(FastString.Make("BoostersContainer"));
			_buyCoinsBtn = _page.FindById<Button>(FastString.Make("BuyCoinsBtn"));
			_coinsTabBtn = _page.FindById<Button>(FastString.Make("CoinsTabBtn"));
			_checkbox6 = _page.FindById<CheckBox>(FastString.Make("Checkbox6"));
			_checkbox5 = _page.FindById<CheckBox>(FastString.Make("Checkbox5"));
			_collectGiftsText = _page.FindById<TextSceneObject>(FastString.Make("CollectGiftsText"));
			_checkbox4 = _page.FindById<CheckBox>(FastString.Make("Checkbox4"));
			_checkbox3 = _page.FindById<CheckBox>(FastString.Make("Checkbox3"));
			_boostersBackground = _page.FindById<SceneObject>(FastString.Make("BoostersBackground"));
			_checkbox2 = _page.FindById<CheckBox>(FastString.Make("Checkbox2"));
			_checkbox1 = _page.FindById<CheckBox>(FastString.Make("Checkbox1"));
			_background = _page.FindById<SceneObject>(FastString.Make("Background"));
			_backgroundDefault = _page.FindById<SpriteSceneObject>(FastString.Make("BackgroundDefault"));
			_statusPointsBottomTxt = _page.FindById<TextSceneObject>(FastString.Make("StatusPointsBottomTxt"));
			_levelTxt = _page.FindById<TextSceneObject>(FastString.Make("LevelTxt"));
			_trsIcon = _page.FindById<SceneObject>(FastString.Make("TrsIcon"));
			_coinsText = _page.FindById<TextSceneObject>(FastString.Make("CoinsText"));
			_infoTxtCollectAll = _bottomBenefitsPanel.FindById<TextSceneObject>(FastString.Make("InfoTxtCollectAll"));
			_tellMeBtn = _bottomBenefitsPanel.FindById<Button>(FastString.Make("TellMeBtn"));
			_getMoreBtn = _getMoreBtnContainer.FindById<Button>(FastString.Make("GetMoreBtn"));
			_boostersTextModesCollectGiftsText = _boostersTextModes.FindById<TextSceneObject>(FastString.Make("CollectGiftsText"));
			_checkbox6Content = _checkbox6.FindById<SceneObject>(FastString.Make("Content"));
			_checkbox5Content = _checkbox5.FindById<SceneObject>(FastString.Make("Content"));
			_checkbox4Content = _checkbox4.FindById<SceneObject>(FastString.Make("Content"));
			_checkbox3Content = _checkbox3.FindById<SceneObject>(FastString.Make("Content"));
			_checkbox2Content = _checkbox2.FindById<SceneObject>(FastString.Make("Content"));
			_checkbox1Content = _checkbox1.FindById<SceneObject>(FastString.Make("Content"));
			_checkbox6ContentCurrencyTxt = _checkbox6Content.FindById<TextSceneObject>(FastString.Make("CurrencyTxt"));
			_checkbox5ContentCurrencyTxt = _checkbox5Content.FindById<TextSceneObject>(FastString.Make("CurrencyTxt"));
			_checkbox4ContentCurrencyTxt = _checkbox4Content.FindById<TextSceneObject>(FastString.Make("CurrencyTxt"));
			_checkbox3ContentCurrencyTxt = _checkbox3Content.FindById<TextSceneObject>(FastString.Make("CurrencyTxt"));
			_checkbox2ContentCurrencyTxt = _checkbox2Content.FindById<TextSceneObject>(FastString.Make("CurrencyTxt"));
			_checkbox1ContentCurrencyTxt = _checkbox1Content.FindById<TextSceneObject>(FastString.Make("CurrencyTxt"));
			_checkbox6ContentTotalText = _checkbox6Content.FindById<TextSceneObject>(FastString.Make("TotalText"));
			_checkbox5ContentTotalText = _checkbox5Content.FindById<TextSceneObject>(FastString.Make("TotalText"));
			_checkbox4ContentTotalText = _checkbox4Content.FindById<TextSceneObject>(FastString.Make("TotalText"));
			_checkbox3ContentTotalText = _checkbox3Content.FindById<TextSceneObject>(FastString.Make("TotalText"));
			_checkbox2ContentTotalText = _checkbox2Content.FindById<TextSceneObject>(FastString.Make("TotalText"));
			_checkbox1ContentTotalText = _checkbox1Content.FindById<TextSceneObject>(FastString.Make("TotalText"));
			_checkbox6ContentAmountText = _checkbox6Content.FindById<TextSceneObject>(FastString.Make("AmountText"));
			_checkbox5ContentAmountText = _checkbox5Content.FindById<TextSceneObject>(FastString.Make("AmountText"));
			_checkbox4ContentAmountText = _checkbox4Content.FindById<TextSceneObject>(FastString.Make("AmountText"));
			_checkbox3ContentAmountText = _checkbox3Content.FindById<TextSceneObject>(FastString.Make("AmountText"));
			_checkbox2ContentAmountText = _checkbox2Content.FindById<TextSceneObject>(FastString.Make("AmountText"));
			_checkbox1ContentAmountText = _checkbox1Content.FindById<TextSceneObject>(FastString.Make("AmountText"));
			_checkbox6ContentPriceText = _checkbox6Content.FindById<TextSceneObject>(FastString.Make("PriceText"));
			_checkbox5ContentPriceText = _checkbox5Content.FindById<TextSceneObject>(FastString.Make("PriceText"));
			_checkbox4ContentPriceText = _checkbox4Content.FindById<TextSceneObject>(FastString.Make("PriceText"));
			_checkbox3ContentPriceText = _checkbox3Content.FindById<TextSceneObject>(FastString.Make("PriceText"));
			_checkbox2ContentPriceText = _checkbox2Content.FindById<TextSceneObject>(FastString.Make("PriceText"));
			_checkbox1ContentPriceText = _checkbox1Content.FindById<TextSceneObject>(FastString.Make("PriceText"));
			_checkbox6ContentPercentText = _checkbox6Content.FindById<TextSceneObject>(FastString.Make("PercentText"));
			_checkbox5ContentPercentText = _checkbox5Content.FindById<TextSceneObject>(FastString.Make("PercentText"));
			_checkbox4ContentPercentText = _checkbox4Content.FindById<TextSceneObject>(FastString.Make("PercentText"));
			_checkbox3ContentPercentText = _checkbox3Content.FindById<TextSceneObject>(FastString.Make("PercentText"));
			_checkbox2ContentPercentText = _checkbox2Content.FindById<TextSceneObject>(FastString.Make("PercentText"));
			_checkbox1ContentPercentText = _checkbox1Content.FindById<TextSceneObject>(FastString.Make("PercentText"));
			
			base.InitializeComponents();
		}
		#endregion
		
		/// <summary>
		/// One coins row: its checkbox, its four texts, the option bound by InitializeCoinsTab and
		/// that option's status-points label. The last two stay unset until InitializeCoinsTab
		/// reaches the row.
		/// </summary>
		internal class OptionLine
		{
			public CheckBox Radio;
			public TextSceneObject Amount;
			public TextSceneObject Discount;
			public TextSceneObject Total;
			public TextSceneObject Price;
			public Option Option;
			public string TRSPoints;
		}
		}
}
