/*
 * Plays the popup's open and close animations in the style chosen by the show mode, calling the
 * popup method that matches that mode. Initialize must run first and the popup must be attached,
 * because both methods switch on the stored mode and call through the inherited popup reference.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.ScreenAnimation
{
    using System.Threading.Tasks;
    using Api.Model;
    using Common;
    using Evtero;
    using SYDENOR.Common.Time;

    internal class UnlockShinySetsScreenAnimation : UnlockShinySetsComponent, IUnlockShinySetsScreenAnimation
    {
        /// <summary>
        /// Wait after starting the fade-out before the returned task finishes, so whoever awaits
        /// the close completes only after the fade.
        /// </summary>
        private const int CloseAnimationDuration = 1000;

        private readonly IDelayWrapper _delayWrapper;

        private UnlockShinySetsShowMode _showMode;

        public UnlockShinySetsScreenAnimation(IDelayWrapper delayWrapper)
        {
            _delayWrapper = delayWrapper;
        }

        public void Initialize(UnlockShinySetsShowMode showMode)
        {
            _showMode = showMode;
        }

        public void ShowOpenAnimation()
        {
            switch (_showMode)
            {
                case UnlockShinySetsShowMode.Standalone:
                    UnlockSetsPopup.ShowStandalone();
                    break;

                case UnlockShinySetsShowMode.AsPartOf:
                    UnlockSetsPopup.ShowAsPartOf();
                    break;
            }
        }

        public async Task<Unit> ShowCloseAnimation()
        {
            switch (_showMode)
            {
                case UnlockShinySetsShowMode.Standalone:
                    UnlockSetsPopup.FadeOutStandalone();
                    break;

                case UnlockShinySetsShowMode.AsPartOf:
                    UnlockSetsPopup.FadeOutAsPartOf();
                    break;

                // A mode other than the two handled plays nothing and returns without waiting.
                default:
                    return Unit.Nothing;
            }

            await _delayWrapper.Delay(CloseAnimationDuration);

            return Unit.Nothing;
        }
    }
}
