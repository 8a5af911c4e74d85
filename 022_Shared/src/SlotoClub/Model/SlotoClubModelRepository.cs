/*
 * Presents three separate SlotoClub models behind one repository interface. The data model answers
 * club state, benefits and exchange rates; the message model keeps the message queue and passes;
 * the arena model holds arena rules. Incoming data is fanned out to the models that need it, and
 * the message model's two events are re-raised as the repository's own. Most other members are
 * direct pass-throughs with no logic of their own.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Shared.SlotoClub.Model
{
    public class SlotoClubModelRepository : ISlotoClubModelRepository
    {
        private readonly SlotoClubDataModel _dataModel;
        private readonly SlotoClubMessageModel _messageModel;
        private readonly SlotoClubArenaModel _arenaModel;

        public SlotoClubModelRepository(SlotoClubDataModel dataModel, SlotoClubMessageModel messageModel, SlotoClubArenaModel arenaModel)
        {
            _dataModel = dataModel;
            _arenaModel = arenaModel;
            _messageModel = messageModel;
            // Subscribes to the message model for the repository's lifetime. The relays read the
            // repository's events when they fire, so handlers added after construction still
            // receive them.
            _messageModel.SlotoClubMessagesUpdated += () => SlotoClubMessagesUpdated();
            _messageModel.SlotoClubMessageIsShowing += e => SlotoClubMessageIsShowing(e);
        }

        /// <summary>
        /// Always false here, which is how callers tell this apart from the empty repository.
        /// </summary>
        public bool IsEmpty
        {
            get { return false; }
        }

        #region ISlotoClubMessageModel implementation
        /// <summary>
        /// Both events start with no-op handlers, so the relays in the constructor can invoke them
        /// without a null check.
        /// </summary>
        public event Action SlotoClubMessagesUpdated = () => {};
        public event Action<ISlotoClubMessage> SlotoClubMessageIsShowing = a => {};

        public void UpdateData(SlotoClubDataDto slotoClubData)
        {
            // A null DTO is ignored, leaving all three models unchanged.
            if(slotoClubData == null)
                return;

            // Full data goes to the data, message and arena models, in that order.
            _dataModel.UpdateData(slotoClubData);
            _messageModel.UpdateData(slotoClubData);
            _arenaModel.UpdateData(slotoClubData);
        }

        public void UpdateData(SlotoClubProgressMessage messageData)
        {
            // A progress message updates only the data and message models; arena rules stay as
            // they were.
            if (messageData == null)
                return;

            _dataModel.UpdateData(messageData);
            _messageModel.UpdateData(messageData);
        }

        public void ShowReminderMessage()
        {
            // Both reminder calls are handed to the message model unchanged.
            _messageModel.ShowReminderMessage();
        }

        public void ShowOnStartReminderMessage()
        {
            _messageModel.ShowOnStartReminderMessage();
        }
        #endregion


        #region ISlotoClubDataModel implementation
        public bool InClub
        {
            get { return _dataModel.InClub; }
        }

        public DateTime EndTime
        {
            get { return _dataModel.EndTime; }
        }

        /// <summary>
        /// Both overloads delegate to the data model, one of them with a caller-supplied points
        /// value.
        /// </summary>
        public double SlotoClubProgressPercent(double pointsValue)
        {
            return _dataModel.SlotoClubProgressPercent(pointsValue);
        }

        public double SlotoClubProgressPercent()
        {
            return _dataModel.SlotoClubProgressPercent();
        }

        public void UpdateData(SlotoClubExchangeRateDto slotoClubExchangeRateData)
        {
            // Null exchange-rate data is ignored; otherwise only the data model receives it.
            if(slotoClubExchangeRateData == null)
                return;

            _dataModel.UpdateData(slotoClubExchangeRateData);
        }

        public double PrevClubPointValue
        {
            get { return _dataModel.PrevClubPointValue; }
        }

        public double ClubPointValue
        {
            get { return _dataModel.ClubPointValue; }
        }

        public double ClubPointValueInBonusMode
        {
            get { return _dataModel.ClubPointValueInBonusMode; }
        }

        public bool IsBonusMode
        {
            get { return _dataModel.IsBonusMode; }
        }

        public double EarnedCoinsInBonusMode
        {
            get { return _dataModel.EarnedCoinsInBonusMode; }
        }

        /// <summary>
        /// The data model computes both the payment-to-points conversion and the exchange-rate
        /// lookup.
        /// </summary>
        public double GetManiaPointByPaymentValue(double paymentValue)
        {
            return _dataModel.GetManiaPointByPaymentValue(paymentValue);
        }

        public bool IsDoubleXpBonusActive
        {
            get { return _dataModel.IsDoubleXpBonusActive; }
        }

        public bool IsDoubleXpBonusAvailable
        {
            get { return _dataModel.IsDoubleXpBonusAvailable; }
        }

        public int DaysInClub
        {
            get { return _dataModel.DaysInClub; }
        }

        public int DaysInBonusMode
        {
            get { return _dataModel.DaysInBonusMode; }
        }

        public int DaysInClubForLastPass
        {
            get { return _dataModel.DaysInClubForLastPass; }
        }

        public int MaxSlotoClubPassCount
        {
            get { return _dataModel.MaxSlotoClubPassCount; }
        }

        public Dictionary<string, double> ManiaPointExchangeRate
        {
            get { return _dataModel.ManiaPointExchangeRate; }
        }

        public double GetManiaPointExchangeRate(double cost)
        {
            return _dataModel.GetManiaPointExchangeRate(cost);
        }

        public MachineBenefit[] MachineBenefits
        {
            get { return _dataModel.MachineBenefits; }
        }

        public bool IsSpecialBonusBoostActive
        {
            get { return _dataModel.IsSpecialBonusBoostActive; }
        }

        public bool IsMegaBonusBoostActive
        {
            get { return _dataModel.IsMegaBonusBoostActive;}
        }

        public bool IsGoldenSpinBoostActive
        {
            get { return _dataModel.IsGoldenSpinBoostActive; }
        }

        public bool IsLottoBonusBoostActive
        {
            get { return _dataModel.IsLottoBonusBoostActive; }
        }

        public bool IsLottoBonusPremiumBoostActive
        {
            get { return _dataModel.IsLottoBonusPremiumBoostActive; }
        }

        public double SlotoClubSpecialBonusPercentage
        {
            get { return _dataModel.SlotoClubSpecialBonusPercentage; }
        }

        public bool IsSlotoCardsBenefitAvailable
        {
            get { return _dataModel.IsSlotoCardsBenefitAvailable; }
        }

        public bool IsPaymentPageBenefitAvailable
        {
            get { return _dataModel.IsPaymentPageBenefitAvailable; }
        }

        public double PaymentPageDiscount
        {
            get { return _dataModel.PaymentPageDiscount; }
        }

        public int SlotoCardsBenefitCardsCount
        {
            get { return _dataModel.SlotoCardsBenefitCardsCount; }
        }

        public bool IsSpecialBonusBoostAvailable
        {
            get => _dataModel.IsSpecialBonusBoostAvailable;
        }

        /// <summary>
        /// Exposed as IsCashBackBonusAvailable but reads the data model's IsCashbackBonusAvailable,
        /// spelled with a lower-case b.
        /// </summary>
        public bool IsCashBackBonusAvailable
        {
            get => _dataModel.IsCashbackBonusAvailable;
        }

        public DateTime FirstPassEndTime
        {
            get { return _dataModel.FirstPassEndTime; }
        }
        #endregion


        /// <summary>
        /// Queue updates go only to the message model, for both message shapes; unlike UpdateData,
        /// no data model update happens here.
        /// </summary>
        public void UpdateMessageQueue(SlotoClubProgressMessage message)
        {
            _messageModel.UpdateMessageQueue(message);
        }

        public void UpdateMessageQueue(SlotoClubDataDto message)
        {
            _messageModel.UpdateMessageQueue(message);
        }

        /// <summary>
        /// Returns whatever the message model yields when it processes its queue.
        /// </summary>
        public ISlotoClubMessage ProccesMessagesQueue()
        {
            return _messageModel.ProccesMessagesQueue();
        }

        public bool IsMessagesEmpty => _messageModel.IsMessagesEmpty;

        /// <summary>
        /// The pass count comes from the message model's Passes array, not from the data model.
        /// </summary>
        public int SlotoClubPassCount => _messageModel.Passes.Length;
        public double Threshold => _dataModel.Threshold;
        public bool IsFirstTimeInClub => _dataModel.IsFirstTimeInClub;

        public int TotalDaysInClub => _dataModel.TotalDaysInClub;

        /// <summary>
        /// A property, not a method: each read asks the message model for its current message.
        /// </summary>
        public ISlotoClubMessage GetMessage => _messageModel.GetMessage;

        public SlotoClubArenaRule[] GetClubArenaRules()
        {
            return _arenaModel.GetClubArenaRules();
        }

        /// <summary>
        /// The interface method name maps to the arena model's GetArenaRuleByRuleType.
        /// </summary>
        public SlotoClubArenaRule GetArenaRuleByType(SlotoClubArenaRulesType type)
        {
            return _arenaModel.GetArenaRuleByRuleType(type);
        }

        /// <summary>
        /// Clears the first-time flag in the data model, which IsFirstTimeInClub reads.
        /// </summary>
        public void ResetFirstTimeInClub()
        {
            _dataModel.ResetFirstTimeInClub();
        }
    }
}
