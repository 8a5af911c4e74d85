/*
 * Boosters promotion view: it raises bonanza, star dice and boost-me events, shows or hides the
 * bonanza badges and offers, and updates the bonanza timer.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    using System;

    public interface IBoostersPromotionView
    {
        event Action BonanzaIndicationClicked;

        event Action StarDiceTimerClicked;

        event Action BoostMeVisualStateChanged;

        event Action BonanzaBoostMeClicked;

        bool IsBonanzaBoostMeShowed { get; }

        void ShowBonanzaBadge(double multiplier);

        /// <summary>
        /// Takes the bonanza multiplier and a separate white wedge multiplier.
        /// </summary>
        void ShowBonanzaBadgeWithDoubleWhiteWedge(double multiplier, double whiteMultiplier);

        void HideBonanzaBadge();
        
        void ShowBonanzaGiveYourMore(double multiplier);

        void ShowBonanzaTodayOnlyWithDoubleWhiteWedge(double multiplier, double whiteMultiplier);

        void ShowStarDiceGiveYourMore();

        void ShowStarDiceGiveYourMoreWithMultiplieSpecial(double multiplier);

        /// <summary>
        /// Show and hide both take isMegaBonusReady, so each receives the mega bonus state.
        /// </summary>
        void ShowBonanzaBoostMeButton(bool isMegaBonusReady);

        void HideBonanzaBoostMeButton(bool isMegaBonusReady);

        /// <summary>
        /// The timer arrives as preformatted text, unlike UpdateBonusTimer, which takes a TimeSpan.
        /// </summary>
        void UpdateBonanzaTimer(string time);
    }
}
