/*
 * Max-bet tooltip that writes the formatted coin amount into every text object with id
 * max_bet_text. It drives the tooltip's own state machine with show, hide or default events.
 */
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using System.Collections.Generic;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class CustomMaxBetTooltip : IMaxBetTooltip
    {
        private readonly SceneObject _tooltip;
        private readonly List<TextSceneObject> _coins;

        public CustomMaxBetTooltip(SceneObject tooltip)
        {
            _tooltip = tooltip;
            // The text objects are looked up once here, so ones added to the tooltip later are not
            // updated by Show.
            _coins = _tooltip.FindAllById<TextSceneObject>("max_bet_text");
        }

        public void Show(double value)
        {
            foreach (var coin in _coins) coin.Text = AppResources.Panels_CustomMaxBetTooltip_line_NCoins.Fmt(value.ToCommaSeparatedString());
            _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
        }

        public void Hide()
        {
            // This posts hide when the tooltip's state machine has a state with id hide, and
            // otherwise falls back to default.
            _tooltip.StateMachine.PostEvent(_tooltip.StateMachine.FindStateById<AbstractState>("hide") != null ? new ParamEvent<FastString>("hide") : new ParamEvent<FastString>("default"));
        }
    }
}
