/*
 * A round component made of buttons that reports touches and the current selection.
 */
using System;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IButtonsComponent : IRoundComponent
    {
        string Name { get; }

        SendType SendValue { get; }

        SelectionInfo GetSelectionInfo();

        event EventHandler<SelectionEventArgs> OnTouch;
    }
}
