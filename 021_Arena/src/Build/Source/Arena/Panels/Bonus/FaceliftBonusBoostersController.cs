/*
 * A variant of the boosters controller that keeps the Bonanza badge independent of bonus
 * readiness. It shows Bonanza info on start, and its UpdateBoosters only refreshes StarDice for a
 * bonus that is not ready, never hiding the badge. Its list-change handler drops the base class's
 * IsReady check before showing the badge.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Boosters.API.Model.Boosters;
using BRITEVEX.Boosters.API.Service;
using SM.Localization.API.PluralText;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Panels.Bonus
{
    public class FaceliftBonusBoostersController : BonusBoostersController
    {
        public FaceliftBonusBoostersController(IBoostersService boostersService,
                                               GameSession gameSession,
                                               CommandFactory commandFactory,
                                               IPluralTextResolver textResolver)
            : base(boostersService, gameSession, commandFactory, textResolver)
        {
        }

        public override void UpdateBoosters(bool isBonusReady)
        {
            if (!isBonusReady)
            {
                ShowStarDiceInfo();
            }
        }

        /// <summary>
        /// Bonanza is shown before base.OnStart subscribes, so a booster that is already active
        /// appears at once.
        /// </summary>
        protected override void OnStart()
        {
            ShowBonanzaInfo();
            base.OnStart();
        }

        protected override void BoostersServiceOnBoostersChanged()
        {
            if (BoostersService.IsBonanzaActive)
            {
                BoostersPromotionView.HideBonanzaBoostMeButton(GameSession.BonusModel.IsMegaBonus);
                ShowBonanzaInfo();
            }

            if (BoostersService.IsStarDiceActive)
            {
                ShowStarDiceInfo();
            }

            RaiseBoostersChangedEvent();
        }
    }
} 
