/*
 * Club balance widget. SetSlotoClubBalance and UpdateSlotoClubBalance take doubles, three methods
 * switch between bonus, in-club and regular progress, and the rest toggle icons, visibility and
 * effects, with a frame pulse and a click event.
 */
using System;
using Evtero;

namespace BRITEVEX.Shared.SlotoClub.UI.Interfaces
{
    public interface ISlotoClubBalanceView
    {
        void SetSlotoClubBalance(double slotoClubBalanceValue);
        void UpdateSlotoClubBalance(double progressValue);

        void ShowBonusModeProgress();
        
        /// <summary>
        /// The flag tells this call whether the switch into in-club progress comes from bonus mode.
        /// </summary>
        void ShowInClubModeProgress(bool fromBonusToInClub);
        
        void ShowRegularModeProgress();
        
        void ShowInClubIcon();
        
        void ShowNotInClubIcon();
        
        void ShowTextAnim();

        void ShowCoinsAnimation();

        void UpdateSlotoClubBalanceParticles();

        void ShowSlotoClubBalance();
        
        void HideSlotoClubBalance();

        void ShowHappinessParticless();
        
        IFramePulse  FramePulse { get; }

        event Action SlotoClubProgressClicked;
    }
}
