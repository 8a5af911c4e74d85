/*
 * Drives the bonus-area tooltips of the bottom promotion panel: it picks which tooltip to show for
 * the hourly bonus, the Bonanza booster and the Star Dice booster, given the active promotions,
 * the booster state and flags that remember what was already seen. ShowTooltips is the automatic
 * entry point. It runs the Bonanza check first, so its visibility flag is set before the
 * hourly-bonus info check reads it. Click and animation handlers are attached in OnStart and
 * removed in OnStop. The three view properties read the property holder on every access, so the
 * bottom panel view must already be stored there when OnStart runs.
 */
using System.Diagnostics.CodeAnalysis;
using BRITEVEX.Analytics;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Boosters.API.Model.Boosters;
using BRITEVEX.Promotions.Repository;
using ArenaNavigationSource = BRITEVEX.Arena.Arena.Arena.ArenaNavigationSource;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
	[SuppressMessage("ReSharper", "RedundantNameQualifier")]
	public class BonusPromotionController : BottomPanelPromotionControllerBase
	{
		/// <summary>
		/// Holds the session flags HasSeenPromoBonusInThisSession and IsPromoTurboShared.
		/// </summary>
		private readonly PromoSettings _promoSettings;
		private readonly IBoostersService _boostersService;
		/// <summary>
		/// Keeps the "seen" flags for the Bonanza and Star Dice tooltips, so each of them is shown
		/// automatically only once until the flag is cleared.
		/// </summary>
		private readonly BoostersSettings _boostersSettings;
		/// <summary>
		/// True while the automatic Bonanza tooltip is on screen. While it is set,
		/// ShowHrInfoTooltip does nothing. OnTouchHookCancelled clears it, and so does each
		/// ShowBonanzaTooltip pass that gets past its ready check.
		/// </summary>
		private bool _isBonanzaTooltipVisible;

		public BonusPromotionController(RenvatraAnalytics analytics, GameSession gameSession, IBoostersService boostersService, BoostersSettings boostersSettings, PromoSettings promoSettings)
			: base(analytics, gameSession)
		{
			_boostersService = boostersService;
			_boostersSettings = boostersSettings;
			_promoSettings = promoSettings;
		}

		private IBottomPanelPromotionsView BottomPanelPromotionView
		{
			get
			{
				return PropertyHolder.Get<IBottomPanelPromotionsView>();
			}
		}

		private IBonusPromotionView BonusPromotionView
		{
			get
			{
				return BottomPanelPromotionView.BonusPromotionView;
			}
		}

		private IBoostersPromotionView BoostersPromotionView
		{
			get
			{
				return BottomPanelPromotionView.BoostersPromotionView;
			}
		}

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
			// Every subscription made here has a matching removal in OnStop, so a stop and restart
			// never attaches a handler twice.
			BottomPanelPromotionView.TouchHookCancelled += OnTouchHookCancelled;
			BonusPromotionView.HrPowerBtnClicked += OnHrPowerBtnClicked;
			BonusPromotionView.HourlyBonusAnimationFinished += PanelOnHourlyBonusAnimationFinished;
			BoostersPromotionView.BonanzaIndicationClicked += PanelOnBonanzaIndicationClicked;
			BoostersPromotionView.StarDiceTimerClicked += OnStarDiceTimerClicked;
		}

		protected override void OnStop()
		{
			BottomPanelPromotionView.TouchHookCancelled -= OnTouchHookCancelled;
			BonusPromotionView.HrPowerBtnClicked -= OnHrPowerBtnClicked;
			BonusPromotionView.HourlyBonusAnimationFinished -= PanelOnHourlyBonusAnimationFinished;
			BoostersPromotionView.BonanzaIndicationClicked -= PanelOnBonanzaIndicationClicked;
			BoostersPromotionView.StarDiceTimerClicked -= OnStarDiceTimerClicked;
		}

		private void OnTouchHookCancelled()
		{
			// A touch outside the tooltip counts as closing the Bonanza tooltip, which lets the
			// hourly-bonus info tooltip appear again.
			_isBonanzaTooltipVisible = false;
		}

		private void OnStarDiceTimerClicked()
		{
			ShowStarDiceGiveYourMoreTooltip();
		}

		protected override void OnDispose()
		{
		}

		public override void ShowTooltips()
		{
			// Bonanza runs before the hourly-bonus check because it may set
			// _isBonanzaTooltipVisible, which then stops ShowHrInfoTooltip.
			ShowBonanzaTooltip();
			ShowStarDiceTooltip();
			// The info tooltip is considered only when a promo bonus or promo bonus feature is
			// present in the shared promotions state.
			if (PromotionsState.PromoBonus != GamePromotion.NotAvailable || PromotionsState.PromoBonusFeature != 0)
			{
				// All of these must hold: the bonus is not yet ready, the tooltip has not been
				// shown in this session, and the arena was entered from login.
				if (!_gameSession.BonusModel.IsReady && !_promoSettings.HasSeenPromoBonusInThisSession && ArenaNavigationSource.Login == NavigatedFrom)
				{
					// The flag is set before the call, so the tooltip counts as seen for the
					// session even when ShowHrInfoTooltip returns without showing anything.
					_promoSettings.HasSeenPromoBonusInThisSession = true;
					ShowHrInfoTooltip(false);
				}
			}
		}

		private void PanelOnBonanzaIndicationClicked()
		{
			ShowActiveBonanzaTooltip();
		}

		private void OnHrPowerBtnClicked()
		{
			ShowHrInfoTooltip(true);
		}

		private void PanelOnHourlyBonusAnimationFinished()
		{
			// Clears the Bonanza "seen" flag after the hourly bonus animation, so the next
			// ShowBonanzaTooltip can show the Bonanza tooltip again.
			_boostersSettings.MarkBonanzaGiveYourMoreTooltipShown(false);
		}

		private void ShowHrInfoTooltip(bool onClick = false)
		{
			// Read as (Bonanza inactive AND mega bonus) OR Bonanza tooltip visible. For example,
			// with Bonanza active and the tooltip not visible, the method goes on even during a
			// mega bonus.
			if (!_boostersService.IsBonanzaActive && _gameSession.BonusModel.IsMegaBonus || _isBonanzaTooltipVisible)
			{
				return;
			}
			// Priority order: Turbo promotion first, then the special promotion, then the plain
			// hourly tooltip. Only the first match is shown.
			if (_gameSession.Promotions.IsEnabled(GamePromotion.PromoTurbo, false))
			{
				ShowTurboTooltip();
				TrackUI(GamePromotion.PromoTurbo, true);
			}
			else if (_gameSession.Promotions.IsEnabled(GamePromotion.PromoSpecial, false))
			{
				ShowSpecialPromotionTooltip();
			}
			else if (_gameSession.BonusModel != null && _gameSession.BonusModel.RecentPayer && onClick)
			{
				BonusPromotionView.ShowHrTooltip();
			}
		}

		private void ShowSpecialPromotionTooltip()
		{
			// The promotion data is read once and shared by every branch. The variant strings then
			// decide whether the flat multiplier or the additional percents are shown. If no
			// variant matches, nothing is shown.
			var multiplierPromotionData = _gameSession.Promotions.Get(GamePromotion.PromoSpecial).GetData<MultiplierPromotionData>();
			if (_gameSession.Promotions.IsEnabled(GamePromotion.PromoSpecial, "multiply_special_bonus"))
			{
				ShowHrTooltip(multiplierPromotionData.multiplier);
			}
			else if (_gameSession.Promotions.IsEnabled(GamePromotion.PromoSpecial, "personal_multiply_special_bonus"))
			{
				// The personal and VIP variants show the same tooltip with AdditionalPercents.
				BonusPromotionView.ShowHrTooltipSpecialBonus(multiplierPromotionData.AdditionalPercents);
			}
			else if (_gameSession.Promotions.IsEnabled(GamePromotion.PromoSpecial, "vip_multiply_special_bonus"))
			{
				BonusPromotionView.ShowHrTooltipSpecialBonus(multiplierPromotionData.AdditionalPercents);
			}
		}

		private void ShowTurboTooltip()
		{
			// The Turbo tooltip is flagged as needed only while the Turbo promotion has not been
			// shared.
			var isNeedShowTurboTooltip = !_promoSettings.IsPromoTurboShared;
			var turboSpecialBonusData = _gameSession.Promotions.Get(GamePromotion.PromoTurbo).GetData<TurboSpecialBonusData>();
			// Recent payers see the payer hours, and everyone else sees the non-payer hours. Both
			// get the same multiplier.
			if (_gameSession.BonusModel != null && _gameSession.BonusModel.RecentPayer)
			{
				BonusPromotionView.ShowTurboTooltip2HrPower(turboSpecialBonusData.multiplier, turboSpecialBonusData.hoursForPayer, isNeedShowTurboTooltip);
				return;
			}
			BonusPromotionView.ShowTurboTooltip(turboSpecialBonusData.multiplier, turboSpecialBonusData.hoursForNonPayer, isNeedShowTurboTooltip);
		}

		private void ShowHrTooltip(double promoMultiplier)
		{
			// An active Star Dice takes the place of the multiplied special-bonus tooltip.
			if (_boostersService.IsStarDiceActive)
			{
				ShowStarDiceGiveYourMoreTooltip();
				return;
			}
			BonusPromotionView.ShowSpecialBonusMultipliedTooltip(promoMultiplier);
		}

		private void ShowBonanzaTooltip()
		{
			// When the bonus is ready, the method returns before the visibility flag is cleared,
			// so the flag keeps its previous value.
			if (_gameSession.BonusModel.IsReady)
			{
				return;
			}
			_isBonanzaTooltipVisible = false;
			if (_boostersService.IsBonanzaActive && !_boostersSettings.HasSeenBonanzaGiveYourMoreTooltip)
			{
				// The tooltip is marked as seen before it is shown, so it appears at most once
				// until PanelOnHourlyBonusAnimationFinished clears the mark.
				_boostersSettings.MarkBonanzaGiveYourMoreTooltipShown(true);
				_isBonanzaTooltipVisible = true;
				ShowActiveBonanzaTooltip();
			}
		}

		private void ShowActiveBonanzaTooltip()
		{
			BonanzaBooster bonanzaBooster = _boostersService.Boosters.Get<BonanzaBooster>();
			// Without a Bonanza booster, no tooltip is shown, and the clicked indication does
			// nothing.
			if (bonanzaBooster == null)
			{
				return;
			}
			double multiplier = bonanzaBooster.Multiplier;
			// When the additional Bonanza multiplier promotion is on, the tooltip shows both the
			// booster multiplier and the white-wedge multiplier computed for this session.
			if (_gameSession.Promotions.IsEnabled(GamePromotion.PromAdditionalBonanzaMultiplier, false))
			{
				double whiteMultiplier = _boostersService.Boosters.Get<BonanzaBooster>().GetWhiteMultiplier(_gameSession);
				BoostersPromotionView.ShowBonanzaTodayOnlyWithDoubleWhiteWedge(multiplier, whiteMultiplier);
				return;
			}
			BoostersPromotionView.ShowBonanzaGiveYourMore(multiplier);
		}

		private void ShowStarDiceTooltip()
		{
			// The tooltip shows only for a Star Dice bonus that has not been seen yet. It also
			// needs the bonus to be ready or Bonanza to be inactive, so while Bonanza is active
			// and the bonus is not ready, the Bonanza tooltip wins.
			if (_gameSession.BonusModel.BonusTypeId == BonusTypeId.StarDice && !_boostersSettings.HasSeenStarDiceGiveYourMoreTooltip && (_gameSession.BonusModel.IsReady || !_boostersService.IsBonanzaActive))
			{
				ShowStarDiceGiveYourMoreTooltip();
				_boostersSettings.MarkStarDiceGiveYourMoreTooltipShown(true);
			}
		}

		private void ShowStarDiceGiveYourMoreTooltip()
		{
			// With the special promotion enabled, the Star Dice tooltip also shows the
			// special-bonus multiplier.
			if (_gameSession.Promotions.IsEnabled(GamePromotion.PromoSpecial, false))
			{
				BoostersPromotionView.ShowStarDiceGiveYourMoreWithMultiplieSpecial(_gameSession.Promotions.GetSpecialBonusPromotionMultiplier());
				return;
			}
			BoostersPromotionView.ShowStarDiceGiveYourMore();
		}
	}
}
