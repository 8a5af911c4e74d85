using System;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>The pickable items of a round: raises OnTouch with the pick, keeps what is picked.</summary>
    public interface IButtonsComponent : IRoundComponent
    {
        string Name { get; }

        SendType SendValue { get; }

        SelectionInfo GetSelectionInfo();

        event EventHandler<SelectionEventArgs> OnTouch;
    }
}
