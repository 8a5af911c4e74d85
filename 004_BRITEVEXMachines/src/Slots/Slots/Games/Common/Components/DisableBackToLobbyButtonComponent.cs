/*
 * Relies on the injected event bus service and acts only once, in OnInitialize. Nothing here sends
 * a message to show the button again.
 */
using EventBus;
using EventBus.Extensions;
using Evtero;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Config;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    ///     Hides the back to lobby button of the top panel on initialization.
    /// </summary>
    public class DisableBackToLobbyButtonComponent : SlotComponentBase
    {
        private readonly IEventBusService _eventBusService;

        public DisableBackToLobbyButtonComponent(IEventBusService eventBusService)
        {
            _eventBusService = eventBusService;
        }

        protected override void OnInitialize()
        {
            // The channel and message names are string literals and must match what the top panel
            // listens for.
            _eventBusService.PublishSimple("BRITEVEX.Machines:TopPanel", "HideTopPanelBackToLobbyButton");
        }
    }
}
