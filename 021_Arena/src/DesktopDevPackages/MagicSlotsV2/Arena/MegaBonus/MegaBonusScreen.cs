/*
 * Runs a popup for a bonus wheel: it turns button clicks into public events, writes sector values
 * onto the wheel, and drives every visual change by posting named events to the state machines of
 * scene objects found in InitializeComponents. Callers set ViewBonusType, then call SetSectors,
 * which decides whether two sectors share the top value (the two-white-wedges case), and SetMode,
 * which stores the bonus flags and redraws the banners and wheel circle. Later state changes such
 * as buy respin, golden spin and TRS views read those same private flags, so their output depends
 * on the order of calls. SetMode reads _isTwoWhiteWedges but only SetSectors writes it, so
 * SetSectors must run first for the banners to match the values. A spin is StartSpin, then
 * StopAtSector, then SetResultPanelData. The many one-line script methods each post one fixed
 * event name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial.UI;

namespace BRITEVEX.Arena.Arena.MegaBonus
{
	/// <summary>
	/// Binds the class to its scene file. The protected scene fields below are resolved from that
	/// scene by id in InitializeComponents.
	/// </summary>
	[SceneResource("MegaBonus/scene@.object", ScreenConstructor.Default)]
	public class MegaBonusScreen : Popup<Unit>, IBenefitContainer
	{
		/// <summary>
		/// Sector index that gets extra orange text objects in SetSectors and a "_big_win" suffix
		/// in GetStopSectorState, but only while _isTwoWhiteWedges is true.
		/// </summary>
		private const int TwoWhiteWedgesSectorId = 4;
		/// <summary>
		/// Tolerance for comparing sector values in SureTwoWhiteWedgesAvailable. Two values closer
		/// than this count as equal.
		/// </summary>
		private const double FloatingError = 1e-5f;

		/// <summary>
		/// Used by CanCancel and Dispose to register or unregister this popup, and passed to
		/// TouchHook.Apply in WithTouchHook.
		/// </summary>
		private readonly NavigationStack _navigationStack;
		private readonly Navigator _navigator;
		/// <summary>
		/// Cached from the game platform in the constructor so WithTouchHook can pass it to
		/// TouchHook.Apply.
		/// </summary>
		private readonly IThreadEnvironment _threadEnvironment;
		/// <summary>
		/// Set by SetMode. It chooses between the Fb and Sa clarification panel variants in the
		/// click handlers.
		/// </summary>
		private bool _isSocialConnected;
		/// <summary>
		/// Set by SetMode. It switches the like-bonus button, its texts and the friends-bonus
		/// clarification path to the Lucy variants.
		/// </summary>
		private bool _isLucyBonus;
		/// <summary>
		/// Written only by SureTwoWhiteWedgesAvailable, which runs in SetSectors. Banners, wheel
		/// circles, panel dismissal and the stop state name all read it.
		/// </summary>
		private bool _isTwoWhiteWedges;
		/// <summary>
		/// Formatted into the Lucy clarification text when the like-bonus button is clicked.
		/// </summary>
		private int _lucyBonusPercent;
		/// <summary>
		/// Set to true by InitRespin and not cleared anywhere in this class. It hides the golden
		/// banners and is required before the TRS purchase panel can show or hide.
		/// </summary>
		private bool _isRespin;
		/// <summary>
		/// Set by SetMode and again by BuyGoldenSpinToRespin. It gives the boosted banner priority
		/// over the two-white-wedges banner.
		/// </summary>
		private bool _isBonanzaActive;
		/// <summary>
		/// Multiplier shown in the boosted banner text built by ShowBonanzaBannerOnMegaBonus.
		/// </summary>
		private double _bonanzaMultiplier;
		/// <summary>
		/// Set by BuyGoldenSpinToRespin so that the next StartSpin also tries to hide the TRS
		/// purchase panel.
		/// </summary>
		private bool _isGoldenSpinToRespin;
		/// <summary>
		/// Set by SetMode. It chooses the restore branches in ShowBannersOnRespinBonus and
		/// StartSpin.
		/// </summary>
		private bool _isRestore;

		#region Event

		/// <summary>
		/// Each event starts with an empty delegate, so raising it with no subscribers does nothing
		/// instead of throwing.
		/// </summary>
		public event Action Spin = delegate { };
		public event Action SpinAgain = delegate { };
		public event Action<bool> Collect = delegate { };
		public event Action CancelRespin = delegate { };
		public event Action GiveFriendsPermissionClick = delegate { };

		#endregion

		/// <summary>
		/// The handler wiring below uses scene fields that InitializeComponents assigns, so those
		/// fields must already be populated when this body runs, or the subscriptions would fail.
		/// </summary>
		public MegaBonusScreen(SceneObject rootSceneObject, NavigationStack navigationStack, Navigator navigator) : base(rootSceneObject)
		{
			_navigationStack = navigationStack;
			_navigator = navigator;
			// Kept for WithTouchHook, which needs the game thread environment for every
			// touch-hooked panel.
			_threadEnvironment = rootSceneObject.Game.Platform.GameThreadEnvironment;

			_wheelBtn.Clicked += () => Spin();
			// Collect carries the share checkbox state as it is at the moment of the click.
			// InitRespin sets it checked and HideShareCheckbox forces it unchecked.
			_collectBtn.Clicked += () => Collect(_shareChb.Down);
			_spinAgainBtnCollectAll.Clicked += () => SpinAgain();
			// The close button and the back button (OnBackButton) both raise CancelRespin.
			_closeBtn.Clicked += () => CancelRespin();
			_moreCoinsBtn.Clicked += () => GiveFriendsPermissionClick();
			_likeBonusBtn.Clicked += OnLikeBonusBtnClicked;
			_frendsBonusBtn.Clicked += OnFriendsBonusBtn_Clicked;
		}

		#region IBenefitContainer

		/// <summary>
		/// Chooses a tooltip layout by the number of benefits: 1, 2 or 3 boxes. Any other length,
		/// including an empty array, throws NotSupportedException before either get-more button is
		/// hooked to ShowTooltip.
		/// </summary>
		public void ApplyBenefits(BenefitType[] benefits)
		{
			switch (benefits.Length)
			{
				case 1:
					Tooltip_ShowOneBox();
					break;

				case 2:
					Tooltip_ShowTwoBoxes();
					break;

				case 3:
					Tooltip_ShowThreeBoxes();
					break;

				default:
					throw new NotSupportedException();
			}

			// Both get-more buttons open the same tooltip. One sits in the spin-again bottom
			// content and the other in the get-more container.
			_getMoreBtn.Clicked += ShowTooltip;
			_getMoreBtnCollectAll.Clicked += ShowTooltip;
		}

		/// <summary>
		/// Async void because it is a click handler. It shows the tooltip, waits on the exclusive
		/// touch hook, then posts HideElement to the container.
		/// </summary>
		private async void ShowTooltip()
		{
			await WithTouchHook(ShowTooltipContainer,
			                    TooltipContainer_HideElement);
		}

		/// <summary>
		/// Posts ShowElement first, then makes the container active and visible so the tooltip can
		/// be seen and touched.
		/// </summary>
		private void ShowTooltipContainer()
		{
			TooltipContainer_ShowElement();
			_tooltipContainer.Active = true;
			_tooltipContainer.Visible = true;
		}

		#endregion

		#region Server-side config

		/// <summary>
		/// Write-only switch. True registers this popup with the navigation stack and false
		/// unregisters it. Dispose also unregisters, whatever the last value was.
		/// </summary>
		public bool CanCancel
		{
			set
			{
				if (value)
				{
					_navigationStack.Register(this);
				}
				else
				{
					_navigationStack.Unregister(this);
				}
			}
		}

		/// <summary>
		/// Bonus kind that ShowBonusBanners, ShowTwoWhiteWedges, StartSpin and SetResultPanelData
		/// switch on. Set it before SetMode. A value other than Mega, Respin or Golden makes those
		/// switches post nothing.
		/// </summary>
		public BonusType ViewBonusType { private get; set; }
		/// <summary>
		/// Label text that SetResultPanelData and SetGoldenSpinState write into
		/// _megaBonusLabelText. The golden text is used only when ViewBonusType is Golden.
		/// </summary>
		private readonly string ResPanelGoldenSpin = AppResources.MegaBonus_label_GoldenSpin;
		private readonly string ResPanelMegaSpin = AppResources.MegaBonus_label_MegaBonus;

		#endregion

		#region Display methods

		/// <summary>
		/// Unregisters from the navigation stack before base disposal, so the stack does not keep
		/// this popup after it is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_navigationStack.Unregister(this);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Treats the back button the same as the close button by raising CancelRespin.
		/// </summary>
		protected override void OnBackButton()
		{
			CancelRespin();
		}

		/// <summary>
		/// Stores the mode flags, then redraws the banners and wheel circle at once. Both redraws
		/// also read _isTwoWhiteWedges, which comes from the last SetSectors call.
		/// </summary>
		public void SetMode(bool isConnected, bool isLucyBonus, int lucyBonusPercent, bool hasFriendsPermission, bool isBonanzaActive, double bonanzaMultiplier, bool isRestore)
		{
			_isSocialConnected = isConnected;
			_isLucyBonus = isLucyBonus;
			_lucyBonusPercent = lucyBonusPercent;
			_isBonanzaActive = isBonanzaActive;
			_bonanzaMultiplier = bonanzaMultiplier;
			_isRestore = isRestore;
			ShowBonusBanners();
			ShowTwoWhiteWedges();
		}

		/// <summary>
		/// Sends the banner drawing to the method for the current ViewBonusType. An unknown type
		/// leaves the banners unchanged.
		/// </summary>
		private void ShowBonusBanners()
		{
			switch (ViewBonusType)
			{
				case BonusType.Mega:
					ShowBannersOnMegaBonus();
					break;

				case BonusType.Respin:
					ShowBannersOnRespinBonus();
					break;

				case BonusType.Golden:
					ShowBannersOnGoldenBonus();
					break;
			}
		}

		/// <summary>
		/// Bonanza wins over two white wedges. With neither flag set, no Mega banner is posted.
		/// </summary>
		private void ShowBannersOnMegaBonus()
		{
			if (_isBonanzaActive)
			{
				ShowBonanzaBannerOnMegaBonus();
			}
			else if (_isTwoWhiteWedges)
			{
				// With two white wedges, the get-more container is hidden.
				MegaBonus_TwoWhiteWedgesMegaBonusAppearance();
				GetMoreButtonContainer_HideElement();
			}
		}

		/// <summary>
		/// A restored respin draws the same banners as Mega. A fresh respin shows the get-more
		/// button with its banner and falls back to the spin-again panel when neither bonanza nor
		/// two white wedges applies.
		/// </summary>
		private void ShowBannersOnRespinBonus()
		{
			if (_isRestore)
			{
				if (_isBonanzaActive)
				{
					ShowBonanzaBannerOnMegaBonus();
				}
				else if (_isTwoWhiteWedges)
				{
					MegaBonus_TwoWhiteWedgesMegaBonusAppearance();
					GetMoreButtonContainer_HideElement();
				}
			}
			else
			{
				if (_isBonanzaActive)
				{
					// A fresh respin passes true so the boosted banner keeps the get-more
					// container visible.
					ShowBonanzaBannerOnMegaBonus(true);
				}
				else if (_isTwoWhiteWedges)
				{
					MegaBonus_TwoWhiteWedgesMegaBonusAppearance();
					GetMoreButtonContainer_ShowElement();
				}
				else
				{
					MegaBonus_SpinAgainPanelAppearance();
				}
			}
		}

		/// <summary>
		/// Shows the boosted banner with the bonanza multiplier. With two white wedges it uses the
		/// multi-line text and the both-wedges wording. Otherwise it uses the single-line text. The
		/// get-more container is shown only when the caller asks for it.
		/// </summary>
		private void ShowBonanzaBannerOnMegaBonus(bool isGetMoreVisible = false)
		{
			MegaBonus_BoostedAppearance();

			string bonanzaMultiplierString = _bonanzaMultiplier.ToCommaSeparatedStringWithFractional();
			if (_isTwoWhiteWedges)
			{
				TextContent_ShowMultiLine();
				_boostedMultiLineTxt.Text = string.Format(AppResources.MegaBonus_line_BothWhateWedges_upper, bonanzaMultiplierString);
			}
			else
			{
				TextContent_ShowSingleLine();
				_boostedSingleLineTxt.Text = string.Format(AppResources.MegaBonus_line_TheWhiteWedgeIsNow_upper, bonanzaMultiplierString);
			}

			if (isGetMoreVisible)
			{
				GetMoreButtonContainer_ShowElement();
			}
			else
			{
				GetMoreButtonContainer_HideElement();
			}
		}

		/// <summary>
		/// Draws golden banners only before any respin and outside restore, so once InitRespin has
		/// set _isRespin this method posts nothing. The banner layout follows the two-white-wedges
		/// flag and the WWB indication follows bonanza.
		/// </summary>
		private void ShowBannersOnGoldenBonus()
		{
			if (!_isRespin && !_isRestore)
			{
				if (_isTwoWhiteWedges)
				{
					MegaBonus_RespinCollectAllAppearance();
					BannerTitleText_ShowTwoWhiteWedges();
				}
				else
				{
					MegaBonus_XCommunicationAppearance();
					BannerTitleText_ShowDoubleWin();
				}

				if (_isBonanzaActive)
				{
					WWBIndication_ShowElement();
				}
				else
				{
					WWBIndication_HideElement();
				}
			}
		}

		/// <summary>
		/// Mega and Respin share the default wheel circle and Golden uses the golden circle. In
		/// both cases the second white sector is shown only with two white wedges.
		/// </summary>
		private void ShowTwoWhiteWedges()
		{
			switch (ViewBonusType)
			{
				case BonusType.Mega:
				case BonusType.Respin:
					ShowTwoWhiteWedgesOnMegaBonus();
					break;

				case BonusType.Golden:
					ShowTwoWhiteWedgesOnGoldenBonus();
					break;
			}
		}

		private void ShowTwoWhiteWedgesOnMegaBonus()
		{
			if (_isTwoWhiteWedges)
			{
				SecondWhiteSector_ShowElement();
				WheelBtn_DefaultCircleTwoWhiteWedges();
			}
			else
			{
				SecondWhiteSector_HideElement();
				WheelBtn_DefaultCircle();
			}
		}

		private void ShowTwoWhiteWedgesOnGoldenBonus()
		{
			if (_isTwoWhiteWedges)
			{
				SecondWhiteSector_ShowElement();
				WheelBtn_GoldenCircleTwoWhiteWedges();
			}
			else
			{
				SecondWhiteSector_HideElement();
				WheelBtn_GoldenCircle();
			}
		}

		/// <summary>
		/// Puts the panel, central button and wheel straight into their static golden states.
		/// </summary>
		public void ToGoldenView()
		{
			MegaBonus_GoldenRaundStatic();
			CentralBtn_SpinNowStatic();
			WheelBtn_Zv1();
		}

		/// <summary>
		/// Computes the two-white-wedges flag first, because the loop below needs it to decide
		/// whether sector 4 also gets its orange text copies. At most 15 values are written. Extra
		/// values are ignored, and a shorter array leaves the higher sectors' texts unchanged. For
		/// example, values [100, 500, 200, 50, 500] make sectors 1 and 4 tie at 500, so sector 4's
		/// text and its orange copy both show 500.
		/// </summary>
		public void SetSectors(double[] values)
		{
			SureTwoWhiteWedgesAvailable(values);

			for (var i = 0; i < Math.Min(values.Length, 15); i++)
			{
				// A sector id can match several scene objects, so every match is collected and
				// written.
				var sectorTextScenesList = _wheelBtn.FindAllById<SceneObject>("SectorText" + i);

				// check two white wedges, add orange texts
				if (TwoWhiteWedgesSectorId == i && _isTwoWhiteWedges)
				{
					// The orange copies are added to the same list so they get the same value as
					// the plain sector 4 text.
					var twowhiteWedgesTextList = _wheelBtn.FindAllById<SceneObject>(string.Format("SectorText{0}Orange", i));
					sectorTextScenesList.AddRange(twowhiteWedgesTextList);
				}

				foreach (var textScene in sectorTextScenesList)
				{
					// A match is either a text object written directly or a container whose
					// descendant text objects all get the value.
					if (textScene is TextSceneObject)
					{
						((TextSceneObject)textScene).Text = values[i].ToCommaSeparatedString();
					}
					else
					{
						var textObjects = textScene.FindByType<TextSceneObject>();
						foreach (var tto in textObjects)
						{
							tto.Text = values[i].ToCommaSeparatedString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets _isTwoWhiteWedges when exactly two of the first 15 values tie for the maximum. A
		/// value larger by more than the tolerance resets the count to 1, and a value within the
		/// tolerance adds to it. [5, 10, 3, 10] gives max 10, count 2, true. [10, 10, 10] gives
		/// count 3, false. An empty array leaves count 0, false.
		/// </summary>
		private void SureTwoWhiteWedgesAvailable(double[] values)
		{
			// Starting from double.MinValue lets any real first value replace the max.
			double maxValue = double.MinValue;
			int maxCount = 0;

			for (int i = 0; i < Math.Min(values.Length, 15); i++)
			{
				if (values[i] - maxValue > FloatingError)
				{
					maxValue = values[i];
					maxCount = 1;
				}
				else if (Math.Abs(values[i] - maxValue) < FloatingError)
				{
					maxCount++;
				}
			}

			_isTwoWhiteWedges = maxCount == 2;
		}

		/// <summary>
		/// Returns the task from the async post of "wheel_ignites" so callers can await the wheel's
		/// reaction. WheelBtn_WheelIgnites posts the same event without a task.
		/// </summary>
		public Task WheelIgnites()
		{
			return _wheelBtn.PostStateMachineEventAsync("wheel_ignites");
		}

		/// <summary>
		/// Shows the wheel circle, waits 900 on the game timer, and only then writes the golden
		/// sector values. This also recomputes _isTwoWhiteWedges for the golden wheel.
		/// </summary>
		public async Task SetGoldenSectors(double[] value)
		{
			WheelBtn_ShowCircle();
			await GameTimer.Wait(900);
			SetSectors(value);
		}

		/// <summary>
		/// Turns the wheel back into a button and sets the respin price. InvariantCulture fixes the
		/// decimal separator, so a cost of 1.5 is always formatted with a dot. After the wheel and
		/// button states are posted, the wheel circle and banners are redrawn from the current
		/// flags.
		/// </summary>
		public void SetBuyRespinState(double cost)
		{
			_wheelBtn.IsTouchable = true;
			_spinAgainPriceText.Text = string.Format(CultureInfo.InvariantCulture, AppResources.MegaBonus_spinAgainPriceText_ForCost, cost);
			_spinAgainBottomContentSpinAgainTxt.Text = AppResources.MegaBonus_spinAgainTxt_SpinAgainMegaBonus;

			SpinAgainBottomContent_ShowSpinAgain();
			MegaBonus_SpinAgainRaund();
			WheelBtn_TransitionToUp();
			WheelBtn_WheelRefresh();
			CloseBtn_Up();

			CentralBtn_SpinAgainRaund();

			ShowTwoWhiteWedges();
			ShowBonusBanners();
		}

		/// <summary>
		/// Writes both prices: the respin cost on the collect-all spin-again button and the golden
		/// cost on the central button. It posts the golden wheel states, swaps the result panel for
		/// the multiplier panel, then waits 870 on the game timer before completing.
		/// </summary>
		public async Task SetBuyGoldenSpinState(double respinCost, double goldenSpinCost, bool trsEnabled, bool isBonanzaActive)
		{
			_spinAgainBtnCollectAllSpinAgainTxt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.MegaBonus_spinAgainPriceText_ForCostLowerCase, respinCost);
			_priceText.Text = string.Format(CultureInfo.InvariantCulture, AppResources.MegaBonus_spinAgainPriceText_ForCost, goldenSpinCost);

			MegaBonus_GoldenRaund();
			WheelBtn_WheelIgnitesStatic();
			CentralBtn_Golden();
			WheelBtn_Zv1();
			CloseBtn_Up2();
			Glint_Golden();
			WheelBtn_WheelRefresh();

			SwapPanels(trsEnabled);

			await GameTimer.Wait(870);
		}

		/// <summary>
		/// Dismisses whichever result panel was shown, the TRS one when TRS is enabled, brings in
		/// the multiplier panel, and redraws wheel, banners, banner text position, get-more button
		/// and arrow.
		/// </summary>
		private void SwapPanels(bool trsEnabled)
		{
			if (trsEnabled)
			{
				MegaBonus_ResultTrsPanelDisappearance();
			}
			else
			{
				MegaBonus_ResultPanelDisappearance();
			}

			// Posted before the redraws so ShowBannersOnGoldenBonus can post its own banner state
			// after this panel appears.
			MegaBonus_XCommunicationAppearance();

			ShowTwoWhiteWedges();
			ShowBonusBanners();
			CenterText();
			GetMoreButtonContainer_ShowElement();
			WheelBtn_ArrowAppearance();
		}

		/// <summary>
		/// Moves the two golden banner texts left so the pair of words is centred on
		/// _goldenSpinBannerCenter. For example, with DoubleYourWinTxt at x 100, model width 300
		/// and text width 200, youWinPositionX is 200. With golden words 100 wide the banner is 300
		/// wide. With the centre at 250 the target left edge is 100, so both texts move left by
		/// 100. Called again with unchanged widths, it finds an offset of 0.
		/// </summary>
		private void CenterText()
		{
			// centering golden spin
			_doubleYourWinTxt.TextLineRenderer.HorizontalAlignment = HAlignment.Center;
			int youWinWidth = _doubleYourWinTxt.TextLineRenderer.TextBounds.Width;
			// The banner width is the sum of both text widths. Only _doubleYourWinTxt's position
			// enters the offset, and the same offset is applied to both texts.
			int bannerWidth = _goldenSpinWordsTxt.TextLineRenderer.TextBounds.Width + youWinWidth;

			float youWinPositionX = _doubleYourWinTxt.Model.Position.X + (_doubleYourWinTxt.Model.Size.Width - youWinWidth);
			// Only the X coordinate moves. The Y part of the offset is 0.
			var centerOffset = new Vector2D(youWinPositionX - (_goldenSpinBannerCenter.Model.Position.X - bannerWidth / 2f), 0);
			_doubleYourWinTxt.Model.Position -= centerOffset;
			_goldenSpinWordsTxt.Model.Position -= centerOffset;
		}

		/// <summary>
		/// Re-arms the wheel, share checkbox and collect button through InitRespin, posts the
		/// static default round states, then dismisses the panel that SetBuyRespinState showed: the
		/// two-white-wedges panel or the spin-again panel.
		/// </summary>
		public void BuyRespinToRespin()
		{
			InitRespin();
			MegaBonus_DefaultRaundStatic();
			CentralBtn_DefaultRaundStatic();
			WheelBtn_WheelRefreshStatic();
			CollectBtn_Up();
			CloseBtn_Empty();

			if (_isTwoWhiteWedges)
			{
				MegaBonus_TwoWhiteWedgesMegaBonusDisappearance();
			}
			else
			{
				MegaBonus_SpinAgainPanelDisappearance();
			}
		}

		/// <summary>
		/// Dismisses the golden offer panel matching the two-white-wedges flag, restores default
		/// round visuals, and offers the TRS purchase panel. InitRespin must come before
		/// ShowTRSPurchasePanel, because that panel needs _isRespin. The flag set here makes
		/// StartSpin hide the purchase panel. The method completes after a 660 wait on the game
		/// timer.
		/// </summary>
		public async Task BuyGoldenSpinToRespin(int srPoints, bool isBonanzaActive)
		{
			_isGoldenSpinToRespin = true;
			_isBonanzaActive = isBonanzaActive;
			if (_isTwoWhiteWedges)
			{
				MegaBonus_RespinCollectAllDisappearance();
			}
			else
			{
				MegaBonus_XCommunicationDisappearance();
			}

			InitRespin();
			WheelBtn_WheelRefresh();
			MegaBonus_ShowDefaultRaund();
			CentralBtn_Default();
			CollectBtn_Up();
			CloseBtn_Empty();
			Glint_Default();
			WheelBtn_Zv0();

			// Posted before ShowTwoWhiteWedges, which may replace it with the two-white-wedges
			// circle.
			WheelBtn_DefaultCircle();

			ShowTRSPurchasePanel(srPoints);
			ShowTwoWhiteWedges();
			ShowBonusBanners();

			const int delay = 660;
			await GameTimer.Wait(delay);
		}

		/// <summary>
		/// Moves from the golden offer to the golden spin itself. staticRound chooses the static or
		/// animated golden round. The label is set to the golden text, and the returned timer task
		/// completes after 870.
		/// </summary>
		public Task SetGoldenSpinState(bool staticRound)
		{
			InitRespin();

			if (_isTwoWhiteWedges)
			{
				MegaBonus_RespinCollectAllDisappearance();
			}
			else
			{
				MegaBonus_XCommunicationDisappearance();
			}

			WheelBtn_Golden();

			// if staticRound, result wheel of golden spin is static too
			if (staticRound)
			{
				MegaBonus_GoldenRaundStatic();
			}
			else
			{
				MegaBonus_GoldenRaund();
			}

			WheelBtn_WheelIgnitesStatic();
			WheelBtn_WheelRefresh();
			CollectBtn_Up();
			CloseBtn_Empty();
			Glint_Golden();
			WheelBtn_Zv1();
			_megaBonusLabelText.Text = ResPanelGoldenSpin;

			return GameTimer.Wait(870);
		}


		/// <summary>
		/// Plays the spin sound and disables the wheel so it cannot be clicked again while
		/// spinning. For Mega, and for a restored Respin, it dismisses the visible banner with
		/// bonanza first. Golden and fresh Respin spins dismiss no banner here.
		/// </summary>
		public void StartSpin()
		{
			// Plays the first sound child of the spin-sound object, so the scene must give it a
			// sound child.
			_spinButtonSound.GetFirstChild<BaseSoundSceneObject>().Play();
			_wheelBtn.IsTouchable = false;

			switch (ViewBonusType)
			{
				case BonusType.Mega:
					if (_isBonanzaActive)
					{
						MegaBonus_BoostedDisappearance();
					}
					else if (_isTwoWhiteWedges)
					{
						MegaBonus_TwoWhiteWedgesMegaBonusDisappearance();
					}
					break;
				case BonusType.Respin:
					if (_isRestore)
					{
						if (_isBonanzaActive)
						{
							MegaBonus_BoostedDisappearance();
						}
						else if (_isTwoWhiteWedges)
						{
							MegaBonus_TwoWhiteWedgesMegaBonusDisappearance();
						}
					}
					break;
				default:
					break;
			}
			WheelBtn_BtnAnim();

			// Set only by BuyGoldenSpinToRespin. HideTRSPurchasePanel checks its own conditions
			// before dismissing.
			if (this._isGoldenSpinToRespin)
			{
				HideTRSPurchasePanel();
			}
		}

		/// <summary>
		/// Waits until either rotation state's enter action reports Done, so the stop event is not
		/// posted mid-rotation. Then it asks Game.MarshalAsync to post the stop state for the
		/// sector. The returned task completes once the post is scheduled, not when the wheel
		/// stops.
		/// </summary>
		public async Task StopAtSector(int sectorId)
		{
			var wheelRotateAction = _wheelBtn.StateMachine
			                                 .FindStateById("wheel_rotate")
			                                 .EnterAction;
			var wheelRotate1Action = _wheelBtn.StateMachine
			                                  .FindStateById("wheel_rotate_1")
			                                  .EnterAction;

			// Both event subscriptions are made before awaiting, so a Done from either rotation
			// state completes the wait.
			var task1 = TaskUtils.FromEvent(a => wheelRotateAction.Done += a,
			                                a => wheelRotateAction.Done -= a);
			var task2 = TaskUtils.FromEvent(a => wheelRotate1Action.Done += a,
			                                a => wheelRotate1Action.Done -= a);

			await Task.WhenAny(task1, task2);

			Game.MarshalAsync(() =>
				_wheelBtn.PostStateMachineEvent(GetStopSectorState(sectorId)));
		}

		/// <summary>
		/// Builds the stop event name from the sector index, for example 7 gives
		/// "wheel_stop_in_sector7". Sector 4 with two white wedges gives
		/// "wheel_stop_in_sector4_big_win". These names must match the states posted by the
		/// WheelBtn_WheelStopInSector methods.
		/// </summary>
		private string GetStopSectorState(int sectorId)
		{
			var state = new StringBuilder();
			state.Append("wheel_stop_in_sector");
			state.Append(sectorId);

			// if 4th sector is landed and there are TWO WHITE WEDGES,
			// then wheel shall react accordingly
			// regular state name is 'wheel_stop_in_sector4', but big win is 'wheel_stop_in_sector4_big_win'
			if (sectorId == TwoWhiteWedgesSectorId && _isTwoWhiteWedges)
			{
				state.Append("_big_win");
			}
			return state.ToString();
		}

		/// <summary>
		/// Chooses the friends-bonus text or the more-coins text by permission, writes the four
		/// amounts from the spin response, and picks the golden or mega label from ViewBonusType.
		/// </summary>
		public void SetResultPanelData(SpinMegaBonusResponse megaBonusResponse, bool hasPermission)
		{
			if (hasPermission)
			{
				TxtBtn_FriendsBonusText();
			}
			else
			{
				TxtBtn_MoreCoinsBtn();
			}

			_friendsBonusText.Text = megaBonusResponse.friendsBonusAmount.ToCommaSeparatedString();
			_likeBonusText.Text = megaBonusResponse.likeBonusAmount.ToCommaSeparatedString();
			_megaBonusText.Text = megaBonusResponse.megaBonusAmount.ToCommaSeparatedString();
			_resultText.Text = megaBonusResponse.totalAmount.ToCommaSeparatedString();

			_megaBonusLabelText.Text = ViewBonusType == BonusType.Golden ? ResPanelGoldenSpin : ResPanelMegaSpin;
		}

		/// <summary>
		/// Reads _isLucyBonus, so it needs SetMode to have run first. It swaps the like-bonus
		/// button state and both texts between the Lucy and standard variants.
		/// </summary>
		public void ConfigureLucyBonus()
		{
			if (_isLucyBonus)
			{
				LikeBonusButton_ShowLucyBonus();
				_bonusTxt.Text = AppResources.MegaBonus_bonusTxt_LucyBonus;
				_fbTxt.Text = AppResources.MegaBonus_fbTxt_ConnectToFacebookLucy;
			}
			else
			{
				LikeBonusButton_ShowLikeBonus();
				_bonusTxt.Text = AppResources.MegaBonus_bonusTxt_LikeBonus;
				_fbTxt.Text = AppResources.MegaBonus_fbTxt_ConnectToFacebook;
			}
		}

		/// <summary>
		/// Locks the share checkbox, collect button and more-coins button before the coin
		/// animation, so the collect choice cannot change while it plays.
		/// </summary>
		public void ShowCollectAnimation()
		{
			_shareChb.IsTouchable = false;
			_collectBtn.IsTouchable = false;
			_moreCoinsBtn.IsTouchable = false;

			CollectBtn_CoinAnimation();
		}

		/// <summary>
		/// Unlocks only the more-coins button. The share checkbox and collect button stay locked
		/// until InitRespin.
		/// </summary>
		public void UpdateButtonsState()
		{
			_moreCoinsBtn.IsTouchable = true;
		}

		/// <summary>
		/// Unchecks the checkbox before hiding it, so later Collect events report false.
		/// </summary>
		public void HideShareCheckbox()
		{
			_shareChb.Down = false;
			_shareChb.Visible = false;
			_shareChb.IsTouchable = false;
			_shareText.Visible = false;
		}

		/// <summary>
		/// Writes the multiplier into four texts. For example, 3 gives "X3!", "X3" and "NOW X3!",
		/// plus the win text built from GetMultiplierText(3).
		/// </summary>
		public void SetMultiplier(int multiplier)
		{
			_allWedgesTxt.Text = string.Format("X{0}!", multiplier);
			var textMultiplier = MegaBonusExtensions.GetMultiplierText(multiplier);
			_doubleYourWinTxt.Text = string.Format(AppResources.MegaBonus_youWinText_XYourWinWithGoldenSpin, textMultiplier);
			_x_communication_mult_intro.Text = "X" + multiplier;
			_x_communication_mult_static.Text = "NOW X" + multiplier + "!";
		}

		/// <summary>
		/// Marks the screen as in a respin and re-enables the wheel, checkbox and collect button.
		/// The share checkbox is checked again, overriding any earlier choice.
		/// </summary>
		private void InitRespin()
		{
			_isRespin = true;
			_wheelBtn.IsTouchable = true;
			_shareChb.IsTouchable = true;
			_shareChb.Down = true;
			_collectBtn.IsTouchable = true;
		}

		/// <summary>
		/// TRS handling goes first: when TRS is enabled it shows its own panel and returns true,
		/// and nothing else runs. Otherwise Lucy mode picks the Fb or Sa friends-bonus panel from
		/// the social flag, and non-Lucy mode goes to the shared clarification handler.
		/// </summary>
		private async void OnFriendsBonusBtn_Clicked()
		{
			var hasFriendsPermission = await HandleFriendsBonusButtonClickedForTRS();
			if (!hasFriendsPermission)
			{
				if (_isLucyBonus)
				{
					if (_isSocialConnected)
					{
						await WithTouchHook(ClarificationPanel_ShowFriendsBonusFb,
						                    ClarificationPanel_ShowFriendsBonusFbFadeOut);
					}
					else
					{
						await WithTouchHook(ClarificationPanel_ShowFriendsBonusSa,
						                    ClarificationPanel_ShowFriendsBonusSaFadeOut);
					}
				}
				else
				{
					OnClarificationButtonClicked();
				}
			}
		}

		/// <summary>
		/// In Lucy mode it formats the Lucy percent into the tip and shows the Lucy panel.
		/// Otherwise it uses the same clarification path as the friends button.
		/// </summary>
		private async void OnLikeBonusBtnClicked()
		{
			if (_isLucyBonus)
			{
				_clarificationLucyBonusText.Text = string.Format(AppResources.MegaBonusLucyTip, _lucyBonusPercent);
				await WithTouchHook(ClarificationPanel_ShowLucyBonus,
				                    ClarificationPanel_ShowLucyBonusFadeOut);
			}
			else
			{
				OnClarificationButtonClicked();
			}
		}

		/// <summary>
		/// Shows the FbLucy panel when socially connected and the Sa panel otherwise, each
		/// dismissed through WithTouchHook.
		/// </summary>
		private async void OnClarificationButtonClicked()
		{
			if (_isSocialConnected)
			{
				await WithTouchHook(ClarificationPanel_ShowFriendsBonusFbLucy,
				                    ClarificationPanel_ShowFriendsBonusFbLucyFadeOut);
			}
			else
			{
				await WithTouchHook(ClarificationPanel_ShowFriendsBonusSa,
				                    ClarificationPanel_ShowFriendsBonusSaFadeOut);
			}
		}

		/// <summary>
		/// Shared show-wait-hide pattern for panels and tooltips. It calls show, waits for the
		/// exclusive touch hook to complete, then calls hide. Hide runs only after the awaited task
		/// completes.
		/// </summary>
		private async Task WithTouchHook(Action show, Action hide)
		{
			show();
			await TouchHook.Apply("MegaBonusScreen", _navigator, _navigationStack, _threadEnvironment, ExclusivityState.Exclusive);
			hide();
		}

		#endregion

		#region MegaBonus scripts

		/// <summary>
		/// Each script method posts one fixed event name to its element's state machine. Names are
		/// passed as written and must match the scene's state machine. Methods in this region drive
		/// the _megaBonus panel states.
		/// </summary>
		public void MegaBonus_DefaultZv()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("default_zv"));
		}

		public void MegaBonus_S()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("s"));
		}

		public void MegaBonus_GoldenZv()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("golden_zv"));
		}

		public void MegaBonus_Default()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
		}

		public void MegaBonus_DefaultRaund()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("default_raund"));
		}

		public void MegaBonus_Golden()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("golden"));
		}

		public void MegaBonus_SoundBgOut()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("sound_bg_out"));
		}

		public void MegaBonus_SpinAgainRaund()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("spin_again_raund"));
		}

		public void MegaBonus_DefaultRaundStatic()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("default_raund_static"));
		}

		public void MegaBonus_SoundBg()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("sound_bg"));
		}

		public void MegaBonus_SpinAgainDoubleAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("spin_again_double_appearance"));
		}

		public void MegaBonus_PurchaseDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("purchase_disappearance"));
		}

		public void MegaBonus_SpinAgainPanelDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("spin_again_panel_disappearance"));
		}

		/// <summary>
		/// Posted by ShowBannersOnMegaBonus and ShowBannersOnRespinBonus. Its disappearance pair is
		/// posted by StartSpin and BuyRespinToRespin.
		/// </summary>
		public void MegaBonus_TwoWhiteWedgesMegaBonusAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("TwoWhiteWedgesMegaBonus_appearance"));
		}

		public void MegaBonus_XCommunicationAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("x_communication_appearance"));
		}

		public void MegaBonus_ResultTrsPanelAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("result_trs_panel_appearance"));
		}

		/// <summary>
		/// Posted by BuyGoldenSpinToRespin and SetGoldenSpinState when two white wedges were on the
		/// golden offer. Otherwise they post the x-communication disappearance.
		/// </summary>
		public void MegaBonus_RespinCollectAllDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("respinCollectAll_disappearance"));
		}

		/// <summary>
		/// Chosen by SwapPanels when TRS is enabled, matching the TRS result panel that
		/// ApplyTotalRewardsSocialView shows.
		/// </summary>
		public void MegaBonus_ResultTrsPanelDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("result_trs_panel_disappearance"));
		}

		public void MegaBonus_ResultPanelAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("result_panel_appearance"));
		}

		public void MegaBonus_PanelHide()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("panel_hide"));
		}

		public void MegaBonus_ResultPanelDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("result_panel_disappearance"));
		}

		public void MegaBonus_RespinCollectAllAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("respinCollectAll_appearance"));
		}

		public void MegaBonus_SpinAgainDoubleDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("spin_again_double_disappearance"));
		}

		public void MegaBonus_SpinAgainPanelAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("spin_again_panel_appearance"));
		}

		/// <summary>
		/// Posted by ShowTRSPurchasePanel, and its disappearance pair by HideTRSPurchasePanel,
		/// under the same guard.
		/// </summary>
		public void MegaBonus_PurchaseAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("purchase_appearance"));
		}

		public void MegaBonus_ResultPanelStatic()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("result_panel_static"));
		}

		public void MegaBonus_TwoWhiteWedgesMegaBonusDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("TwoWhiteWedgesMegaBonus_disappearance"));
		}

		public void MegaBonus_BoostedDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("Boosted_disappearance"));
		}

		/// <summary>
		/// Posted first by ShowBonanzaBannerOnMegaBonus. StartSpin posts its disappearance pair.
		/// </summary>
		public void MegaBonus_BoostedAppearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("Boosted_appearance"));
		}

		public void MegaBonus_ResultTrsPanelStatic()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("result_trs_panel_static"));
		}

		public void MegaBonus_XCommunicationDisappearance()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("x_communication_disappearance"));
		}

		public void MegaBonus_GoldenRaundStatic()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("golden_raund_static"));
		}

		public void MegaBonus_GoldenRaund()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("golden_raund"));
		}

		public void MegaBonus_ShowDefaultRaund()
		{
			_megaBonus.StateMachine.PostEvent(new ParamEvent<FastString>("show_default_raund"));
		}

		#endregion

		#region TooltipContainer scripts

		/// <summary>
		/// Drives the container around the tooltip. ShowTooltipContainer posts ShowElement and
		/// ShowTooltip hides it after the touch hook.
		/// </summary>
		public void TooltipContainer_ShowElement()
		{
			_tooltipContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}

		public void TooltipContainer_HideElement()
		{
			_tooltipContainer.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}

		#endregion

		#region Tooltip scripts

		/// <summary>
		/// ApplyBenefits chooses among these three layouts by the number of benefits.
		/// </summary>
		public void Tooltip_ShowTwoBoxes()
		{
			_tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoBoxes"));
		}

		public void Tooltip_ShowThreeBoxes()
		{
			_tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("ShowThreeBoxes"));
		}

		public void Tooltip_ShowOneBox()
		{
			_tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOneBox"));
		}

		#endregion

		#region TextContent scripts

		/// <summary>
		/// Chooses which boosted text object is visible. ShowBonanzaBannerOnMegaBonus uses
		/// multi-line for two white wedges and single-line otherwise.
		/// </summary>
		public void TextContent_ShowMultiLine()
		{
			_textContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMultiLine"));
		}

		public void TextContent_ShowSingleLine()
		{
			_textContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSingleLine"));
		}

		#endregion

		#region BannerTitleText scripts

		/// <summary>
		/// Chooses the golden banner title. ShowBannersOnGoldenBonus posts ShowTwoWhiteWedges or
		/// ShowDoubleWin.
		/// </summary>
		public void BannerTitleText_ShowDoubleWin()
		{
			_bannerTitleText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDoubleWin"));
		}

		public void BannerTitleText_ShowTwoWhiteWedges()
		{
			_bannerTitleText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoWhiteWedges"));
		}

		#endregion

		#region SpinAgainBottomContent scripts

		/// <summary>
		/// SetBuyRespinState posts ShowSpinAgain after writing the spin-again text and price.
		/// </summary>
		public void SpinAgainBottomContent_ShowSpinAgain()
		{
			_spinAgainBottomContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSpinAgain"));
		}

		public void SpinAgainBottomContent_ShowTrs()
		{
			_spinAgainBottomContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTrs"));
		}

		public void SpinAgainBottomContent_ShowDefault()
		{
			_spinAgainBottomContent.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
		}

		#endregion

		#region Page scripts

		/// <summary>
		/// ShowTRSPurchasePanel posts page1 when it shows the purchase panel.
		/// </summary>
		public void Page_Page2()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>("page2"));
		}

		public void Page_Page3()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>("page3"));
		}

		public void Page_Page0()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>("page0"));
		}

		public void Page_Page1()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>("page1"));
		}

		#endregion

		#region GetMoreButtonContainer scripts

		/// <summary>
		/// ApplyBenefits hooks the get-more button inside this container to the tooltip. The banner
		/// methods show or hide the container.
		/// </summary>
		public void GetMoreButtonContainer_ShowElement()
		{
			_getMoreButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}

		public void GetMoreButtonContainer_HideElement()
		{
			_getMoreButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}

		#endregion

		#region WWBIndication scripts

		/// <summary>
		/// Shown on the golden offer when bonanza is active, hidden otherwise.
		/// </summary>
		public void WWBIndication_ShowElement()
		{
			_wWBIndication.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}

		public void WWBIndication_HideElement()
		{
			_wWBIndication.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}

		#endregion

		#region CollectBtn scripts

		/// <summary>
		/// ShowCollectAnimation posts coin_animation after locking the buttons. The respin setups
		/// post up.
		/// </summary>
		public void CollectBtn_CoinAnimation()
		{
			_collectBtn.StateMachine.PostEvent(new ParamEvent<FastString>("coin_animation"));
		}

		public void CollectBtn_Up()
		{
			_collectBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
		}

		#endregion

		#region TxtBtn scripts

		/// <summary>
		/// SetResultPanelData chooses between these two by friends permission.
		/// </summary>
		public void TxtBtn_FriendsBonusText()
		{
			_txtBtn.StateMachine.PostEvent(new ParamEvent<FastString>("FriendsBonusText"));
		}

		public void TxtBtn_MoreCoinsBtn()
		{
			_txtBtn.StateMachine.PostEvent(new ParamEvent<FastString>("MoreCoinsBtn"));
		}

		#endregion

		#region StatusText scripts

		/// <summary>
		/// The status element's events are named after loyalty tiers. ApplyTotalRewardsSocialView
		/// posts status.ToState() to this element directly instead of calling these methods.
		/// </summary>
		public void StatusText_ShowDiamond()
		{
			_statusText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
		}

		public void StatusText_ShowGold()
		{
			_statusText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
		}

		public void StatusText_ShowPlatinum()
		{
			_statusText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
		}

		public void StatusText_ShowSilver()
		{
			_statusText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
		}

		public void StatusText_ShowBronze()
		{
			_statusText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
		}

		public void StatusText_ShowRoyalDiamond()
		{
			_statusText.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
		}

		#endregion

		#region LikeBonusButton scripts

		/// <summary>
		/// ConfigureLucyBonus chooses between these two.
		/// </summary>
		public void LikeBonusButton_ShowLikeBonus()
		{
			_likeBonusButton.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLikeBonus"));
		}

		public void LikeBonusButton_ShowLucyBonus()
		{
			_likeBonusButton.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLucyBonus"));
		}

		#endregion

		#region CollectWaveAnimation scripts

		public void CollectWaveAnimation_ShowWave()
		{
			_collectWaveAnimation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWave"));
		}

		public void CollectWaveAnimation_HideWave()
		{
			_collectWaveAnimation.StateMachine.PostEvent(new ParamEvent<FastString>("HideWave"));
		}

		#endregion

		#region ClarificationPanel scripts

		/// <summary>
		/// Clarification variants come in pairs: a show event posted before the touch hook and a
		/// FadeOut event posted after it by WithTouchHook.
		/// </summary>
		public void ClarificationPanel_ShowTapForMoreCoinsFadeOut()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTapForMoreCoinsFadeOut"));
		}

		public void ClarificationPanel_ShowFriendsBonusFbFadeOut()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFriendsBonusFbFadeOut"));
		}

		public void ClarificationPanel_ShowLucyBonusFadeOut()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLucyBonusFadeOut"));
		}

		public void ClarificationPanel_ShowFriendsBonusFbLucy()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFriendsBonusFbLucy"));
		}

		public void ClarificationPanel_ShowLucyBonus()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLucyBonus"));
		}

		public void ClarificationPanel_ShowFriendsBonusFb()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFriendsBonusFb"));
		}

		public void ClarificationPanel_HideClarificationPanel()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("hide_clarification_panel"));
		}

		public void ClarificationPanel_ShowTapForMoreCoins()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTapForMoreCoins"));
		}

		public void ClarificationPanel_ShowFriendsBonusSaFadeOut()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFriendsBonusSaFadeOut"));
		}

		public void ClarificationPanel_ShowFriendsBonusFbLucyFadeOut()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFriendsBonusFbLucyFadeOut"));
		}

		public void ClarificationPanel_ShowTrs()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTrs"));
		}

		public void ClarificationPanel_ShowTrsFadeOut()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTrsFadeOut"));
		}

		public void ClarificationPanel_ShowFriendsBonusSa()
		{
			_clarificationPanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFriendsBonusSa"));
		}

		#endregion

		#region TrsContainer scripts

		/// <summary>
		/// Tier events for the TRS container. ApplyTotalRewardsSocialView posts status.ToState() to
		/// it directly.
		/// </summary>
		public void TrsContainer_ShowDiamond()
		{
			_trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
		}

		public void TrsContainer_ShowGold()
		{
			_trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
		}

		public void TrsContainer_ShowPlatinum()
		{
			_trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
		}

		public void TrsContainer_ShowSilver()
		{
			_trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
		}

		public void TrsContainer_ShowBronze()
		{
			_trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
		}

		public void TrsContainer_ShowRoyalDiamond()
		{
			_trsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
		}

		#endregion

		#region TrsSidePanel scripts

		public void TrsSidePanel_ShowElement()
		{
			_trsSidePanel.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}

		public void TrsSidePanel_HideElement()
		{
			_trsSidePanel.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}

		#endregion

		#region StatusBadge scripts

		/// <summary>
		/// Tier events for the status badge. ApplyTotalRewardsSocialView posts status.ToState() to
		/// it as well.
		/// </summary>
		public void StatusBadge_ShowDiamond()
		{
			_statusBadge.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDiamond"));
		}

		public void StatusBadge_ShowGold()
		{
			_statusBadge.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
		}

		public void StatusBadge_ShowPlatinum()
		{
			_statusBadge.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlatinum"));
		}

		public void StatusBadge_ShowSilver()
		{
			_statusBadge.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSilver"));
		}

		public void StatusBadge_ShowBronze()
		{
			_statusBadge.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBronze"));
		}

		public void StatusBadge_ShowRoyalDiamond()
		{
			_statusBadge.StateMachine.PostEvent(new ParamEvent<FastString>("ShowRoyalDiamond"));
		}

		#endregion

		#region WheelBtn scripts

		/// <summary>
		/// StartSpin posts btn_anim to start the spin. The other wheel methods post circle, round,
		/// arrow and stop states.
		/// </summary>
		public void WheelBtn_BtnAnim()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("btn_anim"));
		}

		public void WheelBtn_BtnDis()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("btn_dis"));
		}

		public void WheelBtn_Up()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
		}

		public void WheelBtn_Default()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
		}

		public void WheelBtn_DefaultRaund()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("default_raund"));
		}

		public void WheelBtn_Golden()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("golden"));
		}

		public void WheelBtn_ArrowAppearance()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("arrow_appearance"));
		}

		public void WheelBtn_ArrowDisappearance()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("arrow_disappearance"));
		}

		public void WheelBtn_Zv1()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("zv_1"));
		}

		public void WheelBtn_Zv0()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("zv_0"));
		}

		/// <summary>
		/// The event string here, and in WheelBtn_WheelRefresh, is passed exactly as written.
		/// Changing it would no longer match the scene's state.
		/// </summary>
		public void WheelBtn_WheelRefreshStatic()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_ refresh_static"));
		}

		public void WheelBtn_WheelRefresh()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_ refresh"));
		}

		public void WheelBtn_HideCircle()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("hide_circle"));
		}

		public void WheelBtn_ShowCircle()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("show_circle"));
		}

		public void WheelBtn_SoundWheelStopOn()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("sound_wheel_stop_on"));
		}

		public void WheelBtn_SoundWheelStopBigWin()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("sound_wheel_stop_big_win"));
		}

		public void WheelBtn_SoundOff()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("sound_off"));
		}

		public void WheelBtn_TransitionToUp()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("transition_to_up"));
		}

		/// <summary>
		/// Same name GetStopSectorState builds for sector 4 with two white wedges.
		/// </summary>
		public void WheelBtn_WheelStopInSector4BigWin()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector4_big_win"));
		}

		public void WheelBtn_WheelStaticSector0()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_static_sector0"));
		}

		/// <summary>
		/// This event name equals the "wheel_rotate" state id that StopAtSector waits on, and
		/// WheelBtn_WheelRotate1 matches "wheel_rotate_1".
		/// </summary>
		public void WheelBtn_WheelRotate()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_rotate"));
		}

		public void WheelBtn_WheelIgnites()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_ignites"));
		}

		public void WheelBtn_WheelRotate1()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_rotate_1"));
		}

		/// <summary>
		/// Stop events for single sectors. StopAtSector builds the same names at run time through
		/// GetStopSectorState instead of calling these methods.
		/// </summary>
		public void WheelBtn_WheelStopInSector12()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector12"));
		}

		public void WheelBtn_WheelStopInSector13()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector13"));
		}

		public void WheelBtn_WheelStopInSector10()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector10"));
		}

		public void WheelBtn_WheelStopInSector11()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector11"));
		}

		public void WheelBtn_WheelStopInSector14()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector14"));
		}

		public void WheelBtn_WheelStopInSector8()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector8"));
		}

		public void WheelBtn_WheelStopInSector9()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector9"));
		}

		public void WheelBtn_WheelStopInSector0()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector0"));
		}

		public void WheelBtn_WheelStopInSector1()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector1"));
		}

		public void WheelBtn_WheelStopInSector2()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector2"));
		}

		public void WheelBtn_WheelStopInSector3()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector3"));
		}

		public void WheelBtn_WheelStopInSector4()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector4"));
		}

		public void WheelBtn_WheelStopInSector5()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector5"));
		}

		public void WheelBtn_WheelStopInSector6()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector6"));
		}

		public void WheelBtn_WheelStopInSector7()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_stop_in_sector7"));
		}

		public void WheelBtn_WheelStart()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_start"));
		}

		public void WheelBtn_WheelIgnitesStatic()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("wheel_ignites_static"));
		}

		/// <summary>
		/// ShowTwoWhiteWedgesOnMegaBonus and ShowTwoWhiteWedgesOnGoldenBonus choose among the four
		/// circle variants by bonus type and the two-white-wedges flag.
		/// </summary>
		public void WheelBtn_GoldenCircleTwoWhiteWedges()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("golden_circle_two_white_wedges"));
		}

		public void WheelBtn_DefaultCircle()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("default_circle"));
		}

		public void WheelBtn_DefaultCircleTwoWhiteWedges()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("default_circle_two_white_wedges"));
		}

		public void WheelBtn_GoldenCircle()
		{
			_wheelBtn.StateMachine.PostEvent(new ParamEvent<FastString>("golden_circle"));
		}

		#endregion

		#region SecondWhiteSector scripts

		/// <summary>
		/// Paired with the circle variants: shown when two sectors share the top value, hidden
		/// otherwise.
		/// </summary>
		public void SecondWhiteSector_ShowElement()
		{
			_secondWhiteSector.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
		}

		public void SecondWhiteSector_HideElement()
		{
			_secondWhiteSector.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}

		#endregion

		#region Glint scripts

		/// <summary>
		/// BuyGoldenSpinToRespin posts default. The golden setups post golden.
		/// </summary>
		public void Glint_Default()
		{
			_glint.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
		}

		public void Glint_Golden()
		{
			_glint.StateMachine.PostEvent(new ParamEvent<FastString>("golden"));
		}

		#endregion

		#region CentralBtn scripts

		/// <summary>
		/// The central wheel button holds both price texts. Each round setup posts its matching
		/// central state.
		/// </summary>
		public void CentralBtn_Golden()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("golden"));
		}

		public void CentralBtn_SpinNowStatic()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("spin_now_static"));
		}

		public void CentralBtn_Default()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
		}

		public void CentralBtn_Initial()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("initial"));
		}

		public void CentralBtn_SpinAgainRaund()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("spin_again_raund"));
		}

		public void CentralBtn_SpinNow()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("spin_now"));
		}

		public void CentralBtn_DefaultRaundStatic()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("default_raund_static"));
		}

		public void CentralBtn_XCommunication()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("x_communication"));
		}

		public void CentralBtn_SpinAgain()
		{
			_centralBtn.StateMachine.PostEvent(new ParamEvent<FastString>("spin_again"));
		}

		#endregion

		#region CloseBtn scripts

		/// <summary>
		/// The golden offer posts up2, the respin offer posts up, and both respin starts post
		/// empty.
		/// </summary>
		public void CloseBtn_Up2()
		{
			_closeBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up2"));
		}

		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
		}

		public void CloseBtn_Empty()
		{
			_closeBtn.StateMachine.PostEvent(new ParamEvent<FastString>("empty"));
		}

		#endregion

		#region inner scene objects

		/// <summary>
		/// Scene references resolved by id in InitializeComponents. Collections hold every object
		/// matching an id that the scene may repeat.
		/// </summary>
		protected SceneObject _megaBonus;
		protected SceneObject _tooltipContainer;
		protected SceneObject _textContent;
		protected TextSceneObject _x_communication_mult_intro;
		protected TextSceneObject _x_communication_mult_static;
		protected SceneObject _bannerTitleText;
		protected TextSceneObject _doubleYourWinTxt;
		protected Button _spinAgainBtnCollectAll;
		protected Button _noThanksBtn;
		protected SceneObject _spinAgainBottomContent;
		protected SceneObject _page;
		protected SceneObject _getMoreButtonContainer;
		protected SceneObject _wWBIndication;
		protected Button _collectBtn;
		protected TextSceneObject _shareText;
		protected TextSceneObject _likeBonusText;
		protected SceneObject _txtBtn;
		protected TextSceneObject _megaBonusText;
		protected SceneObject _statusText;
		protected TextSceneObject _resultText;
		protected TextSceneObject _bonusTxt;
		protected SceneObject _likeBonusButton;
		protected TextSceneObject _megaBonusLabelText;
		protected CheckBox _shareChb;
		protected SceneObject _collectWaveAnimation;
		protected SceneObject _clarificationPanel;
		protected SceneObject _trsSidePanel;
		protected Button _wheelBtn;
		protected Button _closeBtn;
		protected SceneObject _spinButtonSound;
		protected ScreenObject _tooltip;
		protected TextSceneObject _boostedSingleLineTxt;
		protected MultilineTextSceneObject _boostedMultiLineTxt;
		protected SceneObject _goldenSpinBannerCenter;
		protected SceneObject _goldenSpinBannerWordsSpace;
		protected TextSceneObject _goldenSpinWordsTxt;
		protected TextSceneObject _bannerTitleTextDoubleYourWinTxt;
		protected TextSceneObject _trsTxt;
		protected Button _getMoreBtn;
		protected TextSceneObject _spinAgainTxt2;
		protected SceneObject _trsIcon;
		protected TextSceneObject _spinAgainTrsTxt;
		protected TextSceneObject _statusPointsTxt;
		protected Button _getMoreBtnCollectAll;
		protected TextSceneObject _btnNameText;
		protected Button _frendsBonusBtn;
		protected TextSceneObject _friendsBonusText;
		protected Button _moreCoinsBtn;
		protected Button _socialBonusBtn;
		protected Button _likeBonusBtn;
		protected TextSceneObject _clarificationLikeBonusText;
		protected MultilineTextSceneObject _fbTxt;
		protected TextSceneObject _clarificationLucyBonusText;
		protected SceneObject _trsContainer;
		protected SceneObject _statusBadge;
		protected TextSceneObject _percentsBronzeTxt;
		protected TextSceneObject _percentsSilverTxt;
		protected TextSceneObject _percentsGoldTxt;
		protected TextSceneObject _percentsPlatinumTxt;
		protected TextSceneObject _percentsDiamondTxt;
		protected TextSceneObject _percentsRoyalDiamondTxt;
		protected TextSceneObject _allWedgesTxt;
		protected SceneObject _secondWhiteSector;
		protected SceneObject _glint;
		protected SceneObject _centralBtn;
		protected TextSceneObject _spinAgainBtnCollectAllSpinAgainTxt;
		protected TextSceneObject _spinAgainBottomContentSpinAgainTxt;
		protected IReadOnlyCollection<TextSceneObject> _clarificationPanelClarificationFriendsBonusText;
		protected IReadOnlyCollection<TextSceneObject> _wheelBtnSectorText11;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText14;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText13;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText12;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText10;
		protected IReadOnlyCollection<TextSceneObject> _wheelBtnSectorText4Orange;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText9;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText8;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText7;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText6;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText5;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText4;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText3;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText2;
		protected IReadOnlyCollection<SceneObject> _wheelBtnSectorText1;
		protected IReadOnlyCollection<TextSceneObject> _wheelBtnSectorText0;
		protected SceneObject _boxTotalRewardsSocial;
		protected SceneObject _box3hr;
		protected SceneObject _boxCollectAll;
		protected TextSceneObject _titleTxt;
		protected TextSceneObject _percentsTxt;
		protected TextSceneObject _statusBadgePercentsRoyalDiamondTxt;
		protected TextSceneObject _statusBadgePercentsDiamondTxt;
		protected TextSceneObject _statusBadgePercentsPlatinumTxt;
		protected TextSceneObject _statusBadgePercentsGoldTxt;
		protected TextSceneObject _statusBadgePercentsSilverTxt;
		protected TextSceneObject _statusBadgePercentsBronzeTxt;
		protected TextSceneObject _spinAgainPriceText;
		protected TextSceneObject _priceText;
		protected MultilineTextSceneObject _boxTotalRewardsSocialSmallTxt;
		protected MultilineTextSceneObject _box3hrSmallTxt;
		protected MultilineTextSceneObject _boxCollectAllSmallTxt;
		protected TextSceneObject _boxTotalRewardsSocialTitleTxt;
		protected TextSceneObject _box3hrTitleTxt;
		protected TextSceneObject _boxCollectAllTitleTxt;

		/// <summary>
		/// Resolves each element by id under its parent, so a parent line must come before its
		/// children: _megaBonus first, then _wheelBtn, _clarificationPanel, _statusBadge and the
		/// rest. base.InitializeComponents runs only after all fields are assigned.
		/// </summary>
		protected override void InitializeComponents()
		{
			_megaBonus = _sceneObject.FindById<SceneObject>(FastString.Make("MegaBonus"));
			_tooltipContainer = _megaBonus.FindById<SceneObject>(FastString.Make("TooltipContainer"));
			_textContent = _megaBonus.FindById<SceneObject>(FastString.Make("TextContent"));
			_x_communication_mult_intro = _megaBonus.FindById<TextSceneObject>(FastString.Make("x_communication_mult_intro"));
			_x_communication_mult_static = _megaBonus.FindById<TextSceneObject>(FastString.Make("x_communication_mult_static"));
			_bannerTitleText = _megaBonus.FindById<SceneObject>(FastString.Make("BannerTitleText"));
			_doubleYourWinTxt = _megaBonus.FindById<TextSceneObject>(FastString.Make("DoubleYourWinTxt"));
			_spinAgainBtnCollectAll = _megaBonus.FindById<Button>(FastString.Make("SpinAgainBtnCollectAll"));
			_noThanksBtn = _megaBonus.FindById<Button>(FastString.Make("NoThanksBtn"));
			_spinAgainBottomContent = _megaBonus.FindById<SceneObject>(FastString.Make("SpinAgainBottomContent"));
			_page = _megaBonus.FindById<SceneObject>(FastString.Make("Page"));
			_getMoreButtonContainer = _megaBonus.FindById<SceneObject>(FastString.Make("GetMoreButtonContainer"));
			_wWBIndication = _megaBonus.FindById<SceneObject>(FastString.Make("WWBIndication"));
			_collectBtn = _megaBonus.FindById<Button>(FastString.Make("CollectBtn"));
			_shareText = _megaBonus.FindById<TextSceneObject>(FastString.Make("ShareText"));
			_likeBonusText = _megaBonus.FindById<TextSceneObject>(FastString.Make("LikeBonusText"));
			_txtBtn = _megaBonus.FindById<SceneObject>(FastString.Make("TxtBtn"));
			_megaBonusText = _megaBonus.FindById<TextSceneObject>(FastString.Make("MegaBonusText"));
			_statusText = _megaBonus.FindById<SceneObject>(FastString.Make("StatusText"));
			_resultText = _megaBonus.FindById<TextSceneObject>(FastString.Make("ResultText"));
			_bonusTxt = _megaBonus.FindById<TextSceneObject>(FastString.Make("BonusTxt"));
			_likeBonusButton = _megaBonus.FindById<SceneObject>(FastString.Make("LikeBonusButton"));
			_megaBonusLabelText = _megaBonus.FindById<TextSceneObject>(FastString.Make("MegaBonusLabelText"));
			_shareChb = _megaBonus.FindById<CheckBox>(FastString.Make("ShareChb"));
			_collectWaveAnimation = _megaBonus.FindById<SceneObject>(FastString.Make("CollectWaveAnimation"));
			_clarificationPanel = _megaBonus.FindById<SceneObject>(FastString.Make("ClarificationPanel"));
			_trsSidePanel = _megaBonus.FindById<SceneObject>(FastString.Make("TrsSidePanel"));
			_wheelBtn = _megaBonus.FindById<Button>(FastString.Make("WheelBtn"));
			_closeBtn = _megaBonus.FindById<Button>(FastString.Make("CloseBtn"));
			_spinButtonSound = _megaBonus.FindById<SceneObject>(FastString.Make("SpinButtonSound"));
			_tooltip = _tooltipContainer.FindById<ScreenObject>(FastString.Make("Tooltip"));
			_boostedSingleLineTxt = _textContent.FindById<TextSceneObject>(FastString.Make("BoostedSingleLineTxt"));
			_boostedMultiLineTxt = _textContent.FindById<MultilineTextSceneObject>(FastString.Make("BoostedMultiLineTxt"));
			_goldenSpinBannerCenter = _bannerTitleText.FindById<SceneObject>(FastString.Make("GoldenSpinBannerCenter"));
			_goldenSpinBannerWordsSpace = _bannerTitleText.FindById<SceneObject>(FastString.Make("GoldenSpinBannerWordsSpace"));
			_goldenSpinWordsTxt = _bannerTitleText.FindById<TextSceneObject>(FastString.Make("GoldenSpinWordsTxt"));
			// Shares the DoubleYourWinTxt id with _doubleYourWinTxt and differs only by the object
			// the lookup starts from. The SpinAgainTxt, SmallTxt and TitleTxt pairs below work the
			// same way.
			_bannerTitleTextDoubleYourWinTxt = _bannerTitleText.FindById<TextSceneObject>(FastString.Make("DoubleYourWinTxt"));
			_trsTxt = _spinAgainBottomContent.FindById<TextSceneObject>(FastString.Make("TrsTxt"));
			_getMoreBtn = _spinAgainBottomContent.FindById<Button>(FastString.Make("GetMoreBtn"));
			_spinAgainTxt2 = _spinAgainBottomContent.FindById<TextSceneObject>(FastString.Make("SpinAgainTxt2"));
			_trsIcon = _spinAgainBottomContent.FindById<SceneObject>(FastString.Make("TrsIcon"));
			_spinAgainTrsTxt = _spinAgainBottomContent.FindById<TextSceneObject>(FastString.Make("SpinAgainTrsTxt"));
			_statusPointsTxt = _page.FindById<TextSceneObject>(FastString.Make("StatusPointsTxt"));
			_getMoreBtnCollectAll = _getMoreButtonContainer.FindById<Button>(FastString.Make("GetMoreBtnCollectAll"));
			_btnNameText = _collectBtn.FindById<TextSceneObject>(FastString.Make("BtnNameText"));
			_frendsBonusBtn = _txtBtn.FindById<Button>(FastString.Make("FrendsBonusBtn"));
			_friendsBonusText = _txtBtn.FindById<TextSceneObject>(FastString.Make("FriendsBonusText"));
			_moreCoinsBtn = _txtBtn.FindById<Button>(FastString.Make("MoreCoinsBtn"));
			_socialBonusBtn = _statusText.FindById<Button>(FastString.Make("SocialBonusBtn"));
			_likeBonusBtn = _likeBonusButton.FindById<Button>(FastString.Make("LikeBonusBtn"));
			_clarificationLikeBonusText = _clarificationPanel.FindById<TextSceneObject>(FastString.Make("ClarificationLikeBonusText"));
			_fbTxt = _clarificationPanel.FindById<MultilineTextSceneObject>(FastString.Make("FbTxt"));
			_clarificationLucyBonusText = _clarificationPanel.FindById<TextSceneObject>(FastString.Make("ClarificationLucyBonusText"));
			_trsContainer = _clarificationPanel.FindById<SceneObject>(FastString.Make("TrsContainer"));
			_statusBadge = _trsSidePanel.FindById<SceneObject>(FastString.Make("StatusBadge"));
			_percentsBronzeTxt = _trsSidePanel.FindById<TextSceneObject>(FastString.Make("PercentsBronzeTxt"));
			_percentsSilverTxt = _trsSidePanel.FindById<TextSceneObject>(FastString.Make("PercentsSilverTxt"));
			_percentsGoldTxt = _trsSidePanel.FindById<TextSceneObject>(FastString.Make("PercentsGoldTxt"));
			_percentsPlatinumTxt = _trsSidePanel.FindById<TextSceneObject>(FastString.Make("PercentsPlatinumTxt"));
			_percentsDiamondTxt = _trsSidePanel.FindById<TextSceneObject>(FastString.Make("PercentsDiamondTxt"));
			_percentsRoyalDiamondTxt = _trsSidePanel.FindById<TextSceneObject>(FastString.Make("PercentsRoyalDiamondTxt"));
			_allWedgesTxt = _wheelBtn.FindById<TextSceneObject>(FastString.Make("AllWedgesTxt"));
			_secondWhiteSector = _wheelBtn.FindById<SceneObject>(FastString.Make("SecondWhiteSector"));
			_glint = _wheelBtn.FindById<SceneObject>(FastString.Make("Glint"));
			_centralBtn = _wheelBtn.FindById<SceneObject>(FastString.Make("CentralBtn"));
			_spinAgainBtnCollectAllSpinAgainTxt = _spinAgainBtnCollectAll.FindById<TextSceneObject>(FastString.Make("SpinAgainTxt"));
			_spinAgainBottomContentSpinAgainTxt = _spinAgainBottomContent.FindById<TextSceneObject>(FastString.Make("SpinAgainTxt"));
			// FindAllById returns every match, which SetSectors-style writes and the badge loops
			// use when an id occurs several times.
			_clarificationPanelClarificationFriendsBonusText = _clarificationPanel.FindAllById<TextSceneObject>(FastString.Make("ClarificationFriendsBonusText"));
			_wheelBtnSectorText11 = _wheelBtn.FindAllById<TextSceneObject>(FastString.Make("SectorText11"));
			_wheelBtnSectorText14 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText14"));
			_wheelBtnSectorText13 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText13"));
			_wheelBtnSectorText12 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText12"));
			_wheelBtnSectorText10 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText10"));
			_wheelBtnSectorText4Orange = _wheelBtn.FindAllById<TextSceneObject>(FastString.Make("SectorText4Orange"));
			_wheelBtnSectorText9 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText9"));
			_wheelBtnSectorText8 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText8"));
			_wheelBtnSectorText7 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText7"));
			_wheelBtnSectorText6 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText6"));
			_wheelBtnSectorText5 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText5"));
			_wheelBtnSectorText4 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText4"));
			_wheelBtnSectorText3 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText3"));
			_wheelBtnSectorText2 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText2"));
			_wheelBtnSectorText1 = _wheelBtn.FindAllById<SceneObject>(FastString.Make("SectorText1"));
			_wheelBtnSectorText0 = _wheelBtn.FindAllById<TextSceneObject>(FastString.Make("SectorText0"));
			_boxTotalRewardsSocial = _tooltip.FindById<SceneObject>(FastString.Make("BoxTotalRewardsSocial"));
			_box3hr = _tooltip.FindById<SceneObject>(FastString.Make("Box3hr"));
			_boxCollectAll = _tooltip.FindById<SceneObject>(FastString.Make("BoxCollectAll"));
			_titleTxt = _trsContainer.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
			_percentsTxt = _trsContainer.FindById<TextSceneObject>(FastString.Make("PercentsTxt"));
			_statusBadgePercentsRoyalDiamondTxt = _statusBadge.FindById<TextSceneObject>(FastString.Make("PercentsRoyalDiamondTxt"));
			_statusBadgePercentsDiamondTxt = _statusBadge.FindById<TextSceneObject>(FastString.Make("PercentsDiamondTxt"));
			_statusBadgePercentsPlatinumTxt = _statusBadge.FindById<TextSceneObject>(FastString.Make("PercentsPlatinumTxt"));
			_statusBadgePercentsGoldTxt = _statusBadge.FindById<TextSceneObject>(FastString.Make("PercentsGoldTxt"));
			_statusBadgePercentsSilverTxt = _statusBadge.FindById<TextSceneObject>(FastString.Make("PercentsSilverTxt"));
			_statusBadgePercentsBronzeTxt = _statusBadge.FindById<TextSceneObject>(FastString.Make("PercentsBronzeTxt"));
			_spinAgainPriceText = _centralBtn.FindById<TextSceneObject>(FastString.Make("SpinAgainPriceText"));
			_priceText = _centralBtn.FindById<TextSceneObject>(FastString.Make("PriceText"));
			_boxTotalRewardsSocialSmallTxt = _boxTotalRewardsSocial.FindById<MultilineTextSceneObject>(FastString.Make("SmallTxt"));
			_box3hrSmallTxt = _box3hr.FindById<MultilineTextSceneObject>(FastString.Make("SmallTxt"));
			_boxCollectAllSmallTxt = _boxCollectAll.FindById<MultilineTextSceneObject>(FastString.Make("SmallTxt"));
			_boxTotalRewardsSocialTitleTxt = _boxTotalRewardsSocial.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
			_box3hrTitleTxt = _box3hr.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
			_boxCollectAllTitleTxt = _boxCollectAll.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
			base.InitializeComponents();
		}

		#endregion

		#region TotalRewardsSocial

		/// <summary>
		/// Set to true only by ApplyTotalRewardsSocialView. It makes the friends button show the
		/// TRS-aware panels and lets the purchase panel appear.
		/// </summary>
		private bool _trsEnabled;
		/// <summary>
		/// Maintenance keeps the purchase panel from showing or hiding even when TRS is enabled.
		/// </summary>
		private bool _trsMaintenance;

		/// <summary>
		/// Shows the TRS result panel and writes the tier texts. The dictionary maps each tier to a
		/// fraction, multiplied by 100 for display, so 0.25 becomes "+25%". The indexers throw
		/// KeyNotFoundException if the current status or any of the six tiers is missing. The Fb
		/// text is overwritten last.
		/// </summary>
		public void ApplyTotalRewardsSocialView(LoyaltyStatus status, Dictionary<LoyaltyStatus, double> statusToBonusPercent, bool isMaintenance)
		{
			_trsEnabled = true;
			_trsMaintenance = isMaintenance;
			MegaBonus_ResultTrsPanelAppearance();

			_statusText.PostStateMachineEvent(status.ToState());

			// Removing before adding keeps exactly one OnSocialBonusBtnClicked subscription, even
			// when this method runs several times.
			_socialBonusBtn.Clicked -= OnSocialBonusBtnClicked;
			_socialBonusBtn.Clicked += OnSocialBonusBtnClicked;

			_trsContainer.PostStateMachineEvent(status.ToState());

			_titleTxt.Text = string.Format("{0} bonus", status.ToStatusName());
			_percentsTxt.Text = string.Format(AppResources.MegaBonus_line_BonusForPlayers,
				100 * statusToBonusPercent[status],
				status.ToStatusName());

			// Every text object matching each tier id is collected, so all copies of that tier's
			// badge get the same percent.
			var percentsRoyalDiamondBadges = _trsSidePanel.FindAllById<TextSceneObject>(FastString.Make("PercentsRoyalDiamondTxt"));
			var percentsDiamondBadges = _trsSidePanel.FindAllById<TextSceneObject>(FastString.Make("PercentsDiamondTxt"));
			var percentsPlatinumBadges = _trsSidePanel.FindAllById<TextSceneObject>(FastString.Make("PercentsPlatinumTxt"));
			var percentsGoldBadges = _trsSidePanel.FindAllById<TextSceneObject>(FastString.Make("PercentsGoldTxt"));
			var percentsSilverBadges = _trsSidePanel.FindAllById<TextSceneObject>(FastString.Make("PercentsSilverTxt"));
			var percentsBronzeBadges = _trsSidePanel.FindAllById<TextSceneObject>(FastString.Make("PercentsBronzeTxt"));

			foreach (var badge in percentsRoyalDiamondBadges)
			{
				badge.Text = string.Format("+{0}%", 100 * statusToBonusPercent[LoyaltyStatus.RoyalDiamond]);
			}
			foreach (var badge in percentsDiamondBadges)
			{
				badge.Text = string.Format("+{0}%", 100 * statusToBonusPercent[LoyaltyStatus.Diamond]);
			}
			foreach (var badge in percentsPlatinumBadges)
			{
				badge.Text = string.Format("+{0}%", 100 * statusToBonusPercent[LoyaltyStatus.Platinum]);
			}
			foreach (var badge in percentsGoldBadges)
			{
				badge.Text = string.Format("+{0}%", 100 * statusToBonusPercent[LoyaltyStatus.Gold]);
			}
			foreach (var badge in percentsSilverBadges)
			{
				badge.Text = string.Format("+{0}%", 100 * statusToBonusPercent[LoyaltyStatus.Silver]);
			}
			foreach (var badge in percentsBronzeBadges)
			{
				badge.Text = string.Format("+{0}%", 100 * statusToBonusPercent[LoyaltyStatus.Bronze]);
			}

			_statusBadge.PostStateMachineEvent(status.ToState());

			// override "FB" text
			_fbTxt.Text = AppResources.MegaBonus_line_ConnectToFacebook;
		}

		/// <summary>
		/// Shows the TRS clarification panel and fades it out after the touch hook.
		/// </summary>
		private async void OnSocialBonusBtnClicked()
		{
			await WithTouchHook(ClarificationPanel_ShowTrs,
			                    ClarificationPanel_ShowTrsFadeOut);
		}

		/// <summary>
		/// Writes the status-point title into the tooltip's TRS box. In maintenance it shows the
		/// literal "Get" in place of the point count.
		/// </summary>
		public void ApplyTotalRewardsSocialViewForRespin(LoyaltyStatus status, double statusPoints, bool isMaintenance)
		{
			_boxTotalRewardsSocialTitleTxt.Text = string.Format(AppResources.MegaBonus_trsTxt_StatusPoints,
				isMaintenance ? "Get" : statusPoints.ToCommaSeparatedString());
		}

		/// <summary>
		/// When TRS is enabled it shows the Fb or Sa friends-bonus panel, waits for it to close,
		/// and returns true, so the click handler stops there. Otherwise it returns false at once
		/// and the caller takes the Lucy or clarification path.
		/// </summary>
		public async Task<bool> HandleFriendsBonusButtonClickedForTRS()
		{
			if (_trsEnabled)
			{
				if (_isSocialConnected)
				{
					await WithTouchHook(ClarificationPanel_ShowFriendsBonusFb,
					                    ClarificationPanel_ShowFriendsBonusFbFadeOut);
				}
				else
				{
					await WithTouchHook(ClarificationPanel_ShowFriendsBonusSa,
					                    ClarificationPanel_ShowFriendsBonusSaFadeOut);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Needs TRS enabled, no maintenance, and a respin already begun by InitRespin. It writes
		/// the formatted points between a prefix symbol and the resource suffix, then shows the
		/// purchase panel on page1.
		/// </summary>
		private void ShowTRSPurchasePanel(int srPoints)
		{
			if (_trsEnabled && !_trsMaintenance && _isRespin)
			{
				_statusPointsTxt.Text = "®" + srPoints.ToCommaSeparatedString() + AppResources.MegaBonus_statusPointsTxt_StatusPoints;
				MegaBonus_PurchaseAppearance();
				Page_Page1();
			}
		}

		/// <summary>
		/// Uses the same guard as ShowTRSPurchasePanel, so the panel is dismissed only under the
		/// conditions in which it could have been shown.
		/// </summary>
		private void HideTRSPurchasePanel()
		{
			if (_trsEnabled && !_trsMaintenance && _isRespin)
			{
				MegaBonus_PurchaseDisappearance();
			}
		}
		#endregion
	}
}
