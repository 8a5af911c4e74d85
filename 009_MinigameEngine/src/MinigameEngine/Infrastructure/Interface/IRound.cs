using System;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>One round of a mini game: its scene, its pickable components and the actions run on the server's answers.</summary>
    public interface IRound : IDisposable
    {
        string SceneFile { get; }

        SceneObject Scene { get; }

        RoundType Type { get; }

        bool Jump { get; }

        double DimPercent { get; }

        bool IsStarted { get; }

        void Load(SceneObject scene, IRoundMessage initMessage);

        void Unload();

        void Start();

        void Stop(bool force);

        void ProceedMessage(IRoundMessage message);

        void PlayFinishAnimation(IRoundMessage message);

        SelectionInfo GetSelectionInfo();

        /// <summary>The round's actions for a message are done.</summary>
        event EventHandler<IGameMessage> OnFihished;

        /// <summary>The player picked: the pick goes to the game (and the server).</summary>
        event EventHandler<IGameMessage> OnSendMessage;

        /// <summary>The round's finish actions are done and it can leave the screen.</summary>
        event EventHandler OnEnded;
    }
}
