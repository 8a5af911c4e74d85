/*
 * Implements the SlotoClub repository interface with no club behind it; the init command returns
 * it when the SlotoClub feature is off. Numbers read as zero, flags as false, collections as empty
 * and messages as null, and every update, queue, reminder and reset call does nothing. The two
 * end-time properties return the current UTC time on each read. A shared instance is exposed
 * through Instance.
 */
using System;
using System.Collections.Generic;
using Core.Utils;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Shared.SlotoClub.Model
{
    public class SlotoClubModelRepositoryEmpty : ISlotoClubModelRepository
    {
        /// <summary>
        /// Always true, letting callers detect that no club data exists.
        /// </summary>
        public bool IsEmpty
        {
            get { return true; }
        }

        #region ISlotoClubDataModel implementation
        public double ClubPointValue
        {
            get { return 0; }
        }

        public double PrevClubPointValue
        {
            get { return 0; }
        }

        public DateTime EndTime
        {
            // Recomputed on every read, so the value moves forward with the clock instead of
            // staying fixed.
            get { return DateTime.UtcNow; }
        }

        public SlotoClubBenefits SlotoClubBenefits
        {
            // Returns null for the benefits object rather than an empty instance.
            get { return null; }
        }

        public double Threshold
        {
            get { return 0; }
        }

        public int TotalDaysInClub
        {
            get { return 0; }
        }

        public double SlotoClubSpecialBonusPercentage
        {
            get { return 0; }
        }

        public int SlotoCardsBenefitCardsCount
        {
            get { return 0; }
        }

        public int DaysInBonusMode
        {
            get { return 0; }
        }

        public int DaysInClub
        {
            get { return 0; }
        }

        public int DaysInClubForLastPass
        {
            get { return 0; }
        }

        public double PaymentPageDiscount
        {
            get { return 0; }
        }

        public DateTime FirstPassEndTime
        {
            // Like EndTime, taken from the clock on each read.
            get { return DateTime.UtcNow; }
        }

        public bool IsDoubleXpBonusActive
        {
            get { return false; }
        }

        public bool IsDoubleXpBonusAvailable
        {
            get => false;
        }

        public bool IsSpecialBonusBoostActive
        {
            get => false;
        }

        public bool IsSpecialBonusBoostAvailable
        {
            get => false;
        }

        public bool IsCashBackBonusAvailable
        {
            get => false;
        }

        public bool IsMegaBonusBoostActive
        {
            get => false;
        }

        public bool IsGoldenSpinBoostActive
        {
            get => false;
        }

        public bool IsLottoBonusBoostActive
        {
            get => false;
        }

        public bool IsLottoBonusPremiumBoostActive
        {
            get => false;
        }

        public bool IsSlotoCardsBenefitAvailable
        {
            get => false;
        }

        public bool IsPaymentPageBenefitAvailable
        {
            get => false;
        }

        public int MaxSlotoClubPassCount
        {
            get { return 0; }
        }

        public double EarnedCoinsInBonusMode
        {
            get { return 0; }
        }

        public bool IsBonusMode
        {
            get { return false; }
        }

        public bool InClub
        {
            get { return false; }
        }

        public double ClubPointValueInBonusMode
        {
            get { return 0; }
        }

        public bool IsFirstTimeInClub
        {
            get => false;
        }

        /// <summary>
        /// Both progress overloads report 0, whatever points value is passed.
        /// </summary>
        public double SlotoClubProgressPercent()
        {
            return 0;
        }

        public double SlotoClubProgressPercent(double pointsValue)
        {
            return 0;
        }

        /// <summary>
        /// Payment conversion and exchange-rate lookups yield 0 for any input.
        /// </summary>
        public double GetManiaPointByPaymentValue(double paymentValue)
        {
            return 0;
        }

        public double GetManiaPointExchangeRate(double cost)
        {
            return 0;
        }

        /// <summary>
        /// One dictionary, created with the instance and shared by all readers of Instance.
        /// </summary>
        public Dictionary<string, double> ManiaPointExchangeRate { get; } = new Dictionary<string, double>();

        /// <summary>
        /// An empty machine benefit array from the Core.Utils helper rather than null.
        /// </summary>
        public MachineBenefit[] MachineBenefits { get; } = Array<MachineBenefit>.Empty;
        #endregion


        #region ISlotoClubMessageModel implementation
        /// <summary>
        /// Field-like events with no initial handlers; nothing in this class raises them, so
        /// handlers added here are never called.
        /// </summary>
        public event Action SlotoClubMessagesUpdated;
        public event Action<ISlotoClubMessage> SlotoClubMessageIsShowing;

        public bool IsMessagesEmpty
        {
            get => true;
        }

        public ISlotoClubMessage GetMessage
        {
            // There is no current message: both this and ProccesMessagesQueue return null.
            get => null;
        }

        public SlotoClubPasses[] Passes
        {
            // An empty pass array, matching a pass count of 0.
            get => Array<SlotoClubPasses>.Empty;
        }

        public int SlotoClubPassCount
        {
            get => 0;
        }

        public void UpdateMessageQueue(SlotoClubProgressMessage message)
        {
        }

        public void UpdateMessageQueue(SlotoClubDataDto slotoClubData)
        {
        }

        public ISlotoClubMessage ProccesMessagesQueue()
        {
            return null;
        }

        public void ShowReminderMessage()
        {
        }

        public void ShowOnStartReminderMessage()
        {
        }
        #endregion


        #region ISlotoClubArenaModel implementation
        public SlotoClubArenaRule[] GetClubArenaRules()
        {
            return Array<SlotoClubArenaRule>.Empty;
        }

        /// <summary>
        /// Builds a fresh rule with the requested type and zero reward on each call, so callers get
        /// a non-null rule whose Threshold, Progress and HintInfo are 0 and whose AdditionalData is
        /// null.
        /// </summary>
        public SlotoClubArenaRule GetArenaRuleByType(SlotoClubArenaRulesType type)
        {
            return new SlotoClubArenaRule(type, 0);
        }
        #endregion

        /// <summary>
        /// All three UpdateData overloads drop their input, whether it is null or not.
        /// </summary>
        public void UpdateData(SlotoClubProgressMessage messageData)
        {
        }

        public void UpdateData(SlotoClubExchangeRateDto slotoClubExchangeRateData)
        {
        }

        public void UpdateData(SlotoClubDataDto slotoClubData)
        {
        }

        /// <summary>
        /// There is no first-time flag to clear; IsFirstTimeInClub already reads false.
        /// </summary>
        public void ResetFirstTimeInClub()
        {
        }

        /// <summary>
        /// Shared instance returned by the init command.
        /// </summary>
        public static readonly SlotoClubModelRepositoryEmpty Instance = new SlotoClubModelRepositoryEmpty();
    }
}
