/*
 * Configures the component set for game 309 by swapping several default slot components for
 * LilGenie-specific ones and the default bottom panel for a scatter-aware one, then appending
 * sound and minigame components. This Configure does not call base.Configure(); it consists only
 * of the Replace and Append calls below. The constructor just passes the component factory to the
 * base.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game309;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents309 : DefaultSlotComponents
    {
        protected override void Configure()
        {
            #region [  Replace  ]
            
            // Each Replace call names the default component type first and the type that takes its
            // place second.
            Replace(typeof(ActionPlanBuilderComponent), typeof(LilGenieActionPlanBuilderComponent));
            Replace(typeof(WildActivatorComponent), typeof(LilGenieWildActivatorComponent));
            Replace(typeof(IconModelComponent), typeof(LilGenieIconModelComponent));
            Replace(typeof(AnticipatorActivatorComponent), typeof(LilGenieAnticipatorActivatorComponent));
            Replace(typeof(FiveInRowPopupComponent), typeof(LilGenieFiveInRowPopupComponent));
            Replace(typeof(FreespinAnimationComponent), typeof(LilGenieFreespinAnimationComponent));
            
            #endregion
            
            #region [  Replace  ]

            Replace(typeof(DefaultBottomPanelComponent), typeof(ScatterBottomPanelComponent));

            #endregion
            
            Append(typeof(FreeSpinsLowSoundOnWinComponent));
            Append(typeof(WelcomeSoundComponent));

            // The scatter minigame is appended by its own type, while the free-spins minigame
            // below goes through AppendAs with FreeSpinMinigameComponent passed as a second type.
            Append(typeof (LilGenieScatterMinigameComponent));
            AppendAs(typeof(LilGenieFreeSpinsMiniGameComponent), typeof(FreeSpinMinigameComponent));
        }

        public SlotComponents309(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }
    }
}
