/*
 * Adds Game332's options to the shared custom cheat configuration. It registers ten surprise-bonus
 * entries, each a numeric id paired with the label shown for it. The constructor only forwards its
 * dependencies to the base component, which calls AddSpecificConfigs to collect these entries.
 */
using System;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots.Components.CustomCheat;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanCustomCheatComponent : CustomCheatComponent
    {
        public PeterPanCustomCheatComponent(Game game, IGameApi gameApi, IOverlayFactory loadingOverlayFactory, UIFactory uiFactory, ResourceManager resourceManager, 
            MachinesEventAggregator machinesEventAggregator, CustomCheatGameDirectory gameDirectory,
            GameStateMachineComponent gameStateMachineComponent, GameSession gameSession)
            : base(game, gameApi, loadingOverlayFactory, uiFactory, resourceManager, machinesEventAggregator, 
                gameDirectory, gameStateMachineComponent, gameSession)
        { }

        protected override void AddSpecificConfigs(SpecificCheatConfigs specificCheatConfigs)
        {
            // Each call pairs an id with a display label. The labels for 13 to 17 record which
            // Peter Pan icon number each id corresponds to. Adding a bonus to the menu means
            // adding one more call with its id and text.
            specificCheatConfigs.AddSurpiseBonus(0, "Random Wild");
            specificCheatConfigs.AddSurpiseBonus(2, "Mermaid mini game");
            specificCheatConfigs.AddSurpiseBonus(4, "Tiger Lily free spins");
            specificCheatConfigs.AddSurpiseBonus(22, "Wendy mini game");
            specificCheatConfigs.AddSurpiseBonus(23, "Captain Hook mini game");
            specificCheatConfigs.AddSurpiseBonus(13, "Peter Pan icon 3 -> 13");
            specificCheatConfigs.AddSurpiseBonus(14, "Peter Pan icon 4 -> 14");
            specificCheatConfigs.AddSurpiseBonus(15, "Peter Pan icon 5 -> 15");
            specificCheatConfigs.AddSurpiseBonus(16, "Peter Pan icon 6 -> 16");
            specificCheatConfigs.AddSurpiseBonus(17, "Peter Pan icon 7 -> 17");
        }
    }
}
