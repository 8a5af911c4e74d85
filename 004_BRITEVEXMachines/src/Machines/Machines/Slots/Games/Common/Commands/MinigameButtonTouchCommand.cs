/*
 * Handles a choice in a minigame. It turns off every button so no further choice can be made, then
 * reports the index of the chosen button to the caller's callback.
 */
using Linq.Extras;
using Evtero.Events;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class MinigameButtonTouchCommand : ICommand
    {
        private static readonly Logger RSLogger = LogManager.Default.GetLogger("RSLogger.MinigameButtonTouchCommand");

        private readonly WidgetNode[] _buttons;
        private readonly WidgetNode _selectedButton;
        private readonly Action<WidgetNode, AbstractTouchEvent> _touchEventAction;
        private readonly Action<int> _selectedItem;

        public MinigameButtonTouchCommand(WidgetNode[] buttons, WidgetNode selectedButton, Action<WidgetNode, AbstractTouchEvent> touchEventAction, Action<int> selectedItem)
        {
            _buttons = buttons;
            _selectedButton = selectedButton;
            _touchEventAction = touchEventAction;
            _selectedItem = selectedItem;
        }

        public void Execute()
        {
            // Removes the given touch handler from all buttons before anything else, so later
            // touches do not reach it again.
            _buttons.UnsubscribeAllButtonOnClick(_touchEventAction);
            _buttons.SetButtonsTouchability(false);

            // The index is the selected button's position in the buttons array, and the callback
            // receives it as the chosen item.
            var idx = _buttons.IndexOf(_selectedButton);
            _selectedItem(idx);
        }
    }
}
