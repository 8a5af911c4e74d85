/*
 * Keeps the club's numeric state from server data, club points, thresholds, end times and
 * benefits, and derives the values and flags the UI reads from it. Full snapshots and progress
 * messages each come through their own UpdateData overload, and these copy fields in a fixed order
 * through private setters. Most getters compute on each read from Passes, EndTime,
 * SlotoClubBenefits and the current UTC clock, so they change as time passes without any new
 * update. A separate exchange-rate DTO fills a string-keyed dictionary that maps payment amounts
 * to club points.
 */
using Core.Utils;
using Evtero.Ext;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BRITEVEX.Shared.SlotoClub.Model {
  public class SlotoClubDataModel : SlotoClubModelBase {
    private AdditionalData _additionalRewardData;
    public double ClubPointValue { get; private set; }
    public double PrevClubPointValue { get; private set; }
    public Dictionary<string, double> ManiaPointExchangeRate { get; }
    public long EndTs { get; private set; }
    public DateTime EndTime { get; private set; }
    public SlotoClubBenefits SlotoClubBenefits { get; private set; }
    public double Threshold { get; private set; }
    public int TotalDaysInClub { get; set; }

    private bool IsClubBenefitsAvailable {
      get { return SlotoClubBenefits != null; }
    }

    public SlotoClubDataModel(SlotoClubSettings settings) : base(settings) {
      ManiaPointExchangeRate = new Dictionary<string, double>();
    }

    /// <summary>
    /// UpdateEarnedCoins runs before UpdateExpiredLastPassInfo, so coins from an
    /// EXPIRED_MAX_AVAILABLE_PASS event replace expectedCoins. Benefits and total days come only
    /// from full snapshots.
    /// </summary>
    public override void UpdateData(SlotoClubDataDto slotoClubData) {
      UpdateIsFirstTimeInClub(slotoClubData.passEvents);
      MaxSlotoClubPassCount = slotoClubData.commonConfigs.maxPasses;
      UpdatePasses(slotoClubData.passes);
      SlotoClubBenefits = slotoClubData.commonConfigs.benefits;
      UpdateEndTs(slotoClubData.endTs);
      UpdateEarnedCoins(slotoClubData.expectedCoins);
      UpdateExpiredLastPassInfo(slotoClubData.passEvents);
      UpdateClubPoints(slotoClubData.clubPoints);
      UpdateThreshold(slotoClubData.commonConfigs.threshold);
      UpdateTotalDaysInClub(slotoClubData.commonConfigs.secondsInClub);
    }

    /// <summary>
    /// A null message is ignored. Benefits, max pass count and total days are kept from the last
    /// full snapshot.
    /// </summary>
    public override void UpdateData(SlotoClubProgressMessage messageData) {
      if (messageData != null) {
        UpdateIsFirstTimeInClub(messageData.passEvents);
        UpdateThreshold(messageData.threshold);
        UpdatePasses(messageData.passes);
        UpdateAdditionalRewardData(messageData.additionalData);
        UpdateEndTs(messageData.endTs);
        UpdateEarnedCoins(messageData.expectedCoins);
        UpdateExpiredLastPassInfo(messageData.passEvents);
        UpdateClubPoints(messageData.clubPoints);
      }
    }

    public double SlotoClubSpecialBonusPercentage {
      get {
        // The multiplier string is parsed with the invariant culture and turned into a bonus
        // percentage: "1.5" gives (1.5 - 1) * 100 = 50. The availability check ensures
        // specialBonus has at least one entry.
        return IsSpecialBonusBoostAvailable
            ? (double.Parse(SlotoClubBenefits.specialBonus.FirstOrDefault()
                                                         ?.multiplier, CultureInfo.InvariantCulture) - 1) * 100
            : 0;
      }
    }

    public int SlotoCardsBenefitCardsCount {
      get {
        return IsSlotoCardsBenefitAvailable
            ? SlotoClubBenefits.slotoCards.FirstOrDefault().cardsCount
            : 0;
      }
    }

    public void UpdateData(SlotoClubExchangeRateDto slotoClubExchangeRateData) {
      UpdateManiaPointExchangeRate(slotoClubExchangeRateData.dollarClubPointsDtos);
    }

    private void UpdateAdditionalRewardData(AdditionalData additionalData) {
      _additionalRewardData = additionalData;
    }

    private void UpdateEndTs(long endTs) {
      EndTs = endTs;
      // The timestamp is multiplied by 1000 before ToDateTime, the same scaling FirstPassEndTime
      // applies to startTs + duration.
      EndTime = (endTs * 1000).ToDateTime();
    }

    private void UpdateThreshold(double threshold) {
      Threshold = threshold;
    }

    private void UpdateClubPoints(double clubPoints) {
      // The old value is saved first, so PrevClubPointValue always lags ClubPointValue by one
      // update.
      PrevClubPointValue = ClubPointValue;
      ClubPointValue = clubPoints;
    }

    public int DaysInBonusMode {
      // Rounds the time left on the first pass up to whole days: 1.2 days left gives 2. With no
      // passes FirstPassEndTime is now, which gives 0.
      get { return (int)Math.Ceiling((FirstPassEndTime - DateTime.UtcNow).TotalDays); }
    }

    public int DaysInClub {
      // Rounds the remaining seconds up to whole days: 36 hours left is 1.5 days, which gives 2.
      get { return (int)Math.Ceiling(TimeSpan.FromSeconds(SecondsInClub).TotalDays); }
    }

    private double SecondsInClub {
      get {
        // Counts down to EndTime. A past EndTime is clamped to 0, so DaysInClub never goes
        // negative.
        var currentSeconds = (EndTime - DateTime.UtcNow).TotalSeconds;
        return currentSeconds > double.Epsilon ? currentSeconds : 0;
      }
    }

    private void UpdateTotalDaysInClub(double secondsInClub) {
      // Same rounding as DaysInClub, but it uses the server's secondsInClub, which is set once per
      // snapshot: 90000 seconds is about 1.04 days, which gives 2.
      TotalDaysInClub = (int)Math.Ceiling(TimeSpan.FromSeconds(secondsInClub).TotalDays);
    }

    public double SlotoClubProgressPercent(double pointsValue) {
      // Returns a fraction, not a percent: 250 points against a threshold of 1000 gives 0.25.
      // Bonus mode always reports a full bar of 1.
      return !IsBonusMode ? pointsValue / Threshold : 1f;
    }

    public double SlotoClubProgressPercent() {
      return !IsBonusMode ? ClubPointValue / Threshold : 1f;
    }

    public int DaysInClubForLastPass {
      get {
        // Uses the duration of the last pass in Passes: 172800 seconds gives 2 days.
        return Passes.Length == 0  ? 0
                                   : (int)Math.Ceiling(TimeSpan
                                                      .FromSeconds(Passes[Passes.Length-1].duration).TotalDays);
      }
    }

    public DateTime FirstPassEndTime {
      get {
        if (Passes.Length != 0) {
          var schedule = Passes[0];
          return ((schedule.startTs + schedule.duration) * 1000).ToDateTime();
        }
        // With no passes the current time is the fallback, so callers get "ends now" and never an
        // exception.
        return DateTime.UtcNow;
      }
    }

    public MachineBenefit[] MachineBenefits {
      get {
        // Falls back to a shared empty array, so callers can iterate without null checks.
        return IsClubBenefitsAvailable && SlotoClubBenefits.machine != null
               ? SlotoClubBenefits.machine
               : Array<MachineBenefit>.Empty;
      }
    }

    /// <summary>
    /// Each *Active flag pairs the matching *Available benefit check with current club membership.
    /// </summary>
    public bool IsDoubleXpBonusActive {
      get { return InClub && IsDoubleXpBonusAvailable; }
    }

    public bool IsDoubleXpBonusAvailable {
      get { return IsClubBenefitsAvailable && SlotoClubBenefits.doubleXp != null; }
    }

    public bool IsSpecialBonusBoostActive {
      get { return InClub && IsSpecialBonusBoostAvailable; }
    }

    public bool IsSpecialBonusBoostAvailable {
      get {
        return IsClubBenefitsAvailable && !SlotoClubBenefits.specialBonus.IsNullOrEmpty();
      }
    }

    public bool IsMegaBonusBoostActive {
      get { return InClub && IsMegaBonusBoostAvailable; }
    }

    public bool IsMegaBonusBoostAvailable {
      get { return IsClubBenefitsAvailable && SlotoClubBenefits.megaBonus != null; }
    }

    public bool IsGoldenSpinBoostActive {
      get { return InClub && IsGoldenSpinBoostAvailable; }
    }

    public bool IsGoldenSpinBoostAvailable {
      get { return IsClubBenefitsAvailable && SlotoClubBenefits.goldenSpin != null; }
    }

    public bool IsLottoBonusBoostActive {
      get { return InClub && IsLottoBonusBoostAvailable; }
    }

    public bool IsLottoBonusBoostAvailable {
      get { return IsClubBenefitsAvailable && SlotoClubBenefits.lottoBonus != null; }
    }

    public bool IsLottoBonusPremiumBoostActive {
      get { return InClub && IsLottoBonusPremiumBoostAvailable; }
    }

    public bool IsLottoBonusPremiumBoostAvailable {
      get { return IsClubBenefitsAvailable && SlotoClubBenefits.lottoBonusPremium != null; }
    }

    public bool IsCashbackBonusAvailable {
      get { return IsClubBenefitsAvailable && SlotoClubBenefits.cashback != null; }
    }

    public bool IsSlotoCardsBenefitAvailable {
      get {
        return IsClubBenefitsAvailable && !SlotoClubBenefits.slotoCards.IsNullOrEmpty();
      }
    }

    public bool IsPaymentPageBenefitAvailable {
      get {
        return IsClubBenefitsAvailable && !SlotoClubBenefits.paymentPage.IsNullOrEmpty();
      }
    }

    public double PaymentPageDiscount {
      get {
        if (!IsPaymentPageBenefitAvailable) {
          return 0;
        }
        // The discount is taken only from the first paymentPage entry.
        return SlotoClubBenefits.paymentPage.First().discount;
      }
    }

    public double GetManiaPointByPaymentValue(double paymentValue) {
      // Keys are strings, so a lookup only matches when the invariant formatting equals the stored
      // key: 4.99 becomes "4.99" and 5.0 becomes "5". A missing key leaves maniaPoint at its
      // default of 0.
      var paymentValueString = paymentValue.ToString(CultureInfo.InvariantCulture);
      double maniaPoint;
      ManiaPointExchangeRate.TryGetValue(paymentValueString, out maniaPoint);
      return maniaPoint;
    }

    private void UpdateManiaPointExchangeRate(DollarClubPoints[] dollarClubPoints) {
      // Entries are upserted and never removed, so rates from earlier updates stay unless a later
      // DTO overwrites the same dollars key.
      foreach (var dollarClubPoint in dollarClubPoints) {
        var paymentValue = dollarClubPoint.dollars;
        var maniaPointValue = dollarClubPoint.clubPoints;
        if (ManiaPointExchangeRate.ContainsKey(paymentValue)) {
          ManiaPointExchangeRate[paymentValue] = maniaPointValue;
        }
        else {
          ManiaPointExchangeRate.Add(paymentValue, maniaPointValue);
        }
      }
    }

    public double GetManiaPointExchangeRate(double cost) {
      // Same lookup as GetManiaPointByPaymentValue, with 0 for an unknown amount.
      var costString = cost.ToString(CultureInfo.InvariantCulture);
      if (!ManiaPointExchangeRate.ContainsKey(costString)) {
        return 0;
      }
      return ManiaPointExchangeRate[costString];
    }
  }
}
