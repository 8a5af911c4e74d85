/*
 * Read model of club membership on top of ISlotoClubModelBase. It exposes end times, club points
 * and progress, day and pass counts, mania point exchange rates, machine benefits, and which
 * boosts and benefits are active or available.
 */
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Shared.SlotoClub.Model.Interfaces
{
    public interface ISlotoClubDataModel : ISlotoClubModelBase
    {
        DateTime EndTime { get; }

        /// <summary>
        /// Two overloads: one computes progress for a given points value, the other takes no
        /// argument.
        /// </summary>
        double SlotoClubProgressPercent(double pointsValue);
        double SlotoClubProgressPercent();

        double PrevClubPointValue { get; }
        double ClubPointValue { get; }
        double ClubPointValueInBonusMode { get; }
        double EarnedCoinsInBonusMode { get; }

        double GetManiaPointByPaymentValue(double paymentValue);
        bool IsDoubleXpBonusActive { get; }

        bool IsDoubleXpBonusAvailable { get; }
        int DaysInClub { get; }
        int DaysInBonusMode { get; }

        int TotalDaysInClub { get; }
        int DaysInClubForLastPass { get; }
        int MaxSlotoClubPassCount { get; }
        int SlotoClubPassCount { get; }
        /// <summary>
        /// These string-keyed rates sit beside GetManiaPointExchangeRate, which takes a double cost
        /// instead.
        /// </summary>
        Dictionary<string, double> ManiaPointExchangeRate { get; }
        double GetManiaPointExchangeRate(double cost);

        MachineBenefit[] MachineBenefits { get; }

        bool IsSpecialBonusBoostActive { get; }
        bool IsMegaBonusBoostActive { get; }
        bool IsGoldenSpinBoostActive { get; }
        bool IsLottoBonusBoostActive { get; }
        bool IsLottoBonusPremiumBoostActive { get; }

        double SlotoClubSpecialBonusPercentage { get; }
        int SlotoCardsBenefitCardsCount { get; }

        bool IsSpecialBonusBoostAvailable { get; }
        bool IsCashBackBonusAvailable { get; }
        bool IsSlotoCardsBenefitAvailable { get; }
        bool IsPaymentPageBenefitAvailable { get; }
        double PaymentPageDiscount { get; }

        DateTime FirstPassEndTime { get; }

        /// <summary>
        /// Adds a third UpdateData overload to the two inherited ones. Its SlotoClubExchangeRateDto
        /// is the type that ISlotoClubDataService.GetSlotoClubExchangeRateData returns.
        /// </summary>
        void UpdateData(SlotoClubExchangeRateDto slotoClubExchangeRateData);

        /// <summary>
        /// ISlotoClubModelRepository also exposes this value as GoalValue.
        /// </summary>
        double Threshold { get; }
    }
}
