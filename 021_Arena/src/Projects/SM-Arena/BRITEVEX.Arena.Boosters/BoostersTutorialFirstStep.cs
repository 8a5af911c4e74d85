/*
 * Runs the first boosters tutorial step on the top panel: creating it opens the step, shows the
 * tutorial arrow on the panel and listens to both the coins and the personal-offer buy buttons. A
 * click on either button closes and completes the step, and Close hides the arrow and removes both
 * handlers so the panel no longer calls into this step.
 */
using System;
using SYDENOR.Common;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Views;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Boosters
{
    public class BoostersTutorialFirstStep : BoostersTutorialStepBase
    {
        private readonly TopPanel _topPanel;

        public BoostersTutorialFirstStep(NavigationStack navigationStack, GameSession gameSession, Func<BoostersTutorialArrow> arrowFactory, TopPanel topPanel)
            : base(navigationStack, gameSession, arrowFactory)
        {
            _topPanel = topPanel;
            // Runs from the constructor after _topPanel is set, because Initialize uses the panel.
            Initialize();
        }

        private void Initialize()
        {
            Open();

            _topPanel.BuyCoinsClick += TopPanelOnBoostersTutorialBuyButtonClicked;
            _topPanel.BuyPersonalOfferClick += TopPanelOnBoostersTutorialBuyButtonClicked;
            _topPanel.ShowBoostersTutorial(Arrow);
        }

        private void TopPanelOnBoostersTutorialBuyButtonClicked()
        {
            CloseAndComplete();
        }

        protected override void Close()
        {
            base.Close();
            _topPanel.HideBoostersTutorial(Arrow);
            _topPanel.BuyCoinsClick -= TopPanelOnBoostersTutorialBuyButtonClicked;
            _topPanel.BuyPersonalOfferClick -= TopPanelOnBoostersTutorialBuyButtonClicked;
        }
    }
}
