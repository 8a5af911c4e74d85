/*
 * Component that builds the separate-text-items bet selection popup. It computes the icon
 * paytable, creates the popup scene from a fixed resource path as a V3 scene, and configures it in
 * one chain before returning it. The chain sets the popup context, starts the animation with the
 * bet range data and the paytable, and applies the settings.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    public class SeparateTextItemsBetSelectionPopupComponent : DynamicPaytableBetSelectionPopupComponent
    {
        #region Constructors

        /// <summary>
        /// All dependencies are passed unchanged to the base component.
        /// </summary>
        public SeparateTextItemsBetSelectionPopupComponent(IOverlayFactory loadingOverlayFactory,
                                                           BetManager betManager,
                                                           BetCalculator betCalculator,
                                                           IBalanceProvider balanceProvider,
                                                           IBetRange betRange)
            : base(loadingOverlayFactory,
                   betManager,
                   betCalculator,
                   balanceProvider,
                   betRange)
        {
        }

        #endregion Constructors

        protected override DefaultBetSelectionPopup CreateAndInitializePopup()
        {
            // The paytable is computed from the start-game response's paytable at
            // BetManager.MinTotalBet, not at the current bet, and maps each int key to an array of
            // doubles.
            Dictionary<int, double[]> paytable = GetIconsPayTable(BetManager.MinTotalBet, StartGameResponse.PayTable);

            DefaultBetSelectionPopup popup = MachinesUIFactory.CreateAndInitialize<SeparateTextItemsBetSelectionPopup>("slot/popups/chooseBet/scene.object", SceneVersion.V3)
                                                   .SetPopupContext(new BetSelectionPopupStateContext())
                                                   .StartAnimation(GetBetRangeData(), paytable)
                                                   .SetSettings(Settings);

            return popup;
        }
    }
}
