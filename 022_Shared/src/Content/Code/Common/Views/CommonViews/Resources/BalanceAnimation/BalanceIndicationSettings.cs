/*
 * Decides whether balance animation may run: it is enabled in every orientation except portrait,
 * read from the screen manager on each call.
 */
using SYDENOR.Common.Screen;

namespace BRITEVEX.CommonViews.BalanceAnimation
{
    public class BalanceIndicationSettings
    {
        private readonly ScreenManager _screenManager;

        public BalanceIndicationSettings(ScreenManager screenManager)
        {
            _screenManager = screenManager;
        }
        
        /// <summary>
        /// The screen argument is not consulted; only the current orientation decides.
        /// </summary>
        public bool IsEnabled(BalanceIndicationScreen screen)
        {
            return _screenManager.Orientation != GameOrientation.Portrait;
        }
    }
}
