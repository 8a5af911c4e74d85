using System;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>A part of a round the player works with (a set of buttons, the share box): it takes the round's messages.</summary>
    public interface IRoundComponent : IDisposable
    {
        SceneObject Source { get; }

        bool Enable { set; }

        void ProceedMessage(IMessageCore message);
    }
}
