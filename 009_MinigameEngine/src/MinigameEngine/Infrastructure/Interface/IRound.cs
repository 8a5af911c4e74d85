/*
 * One round of a mini-game. It is loaded with a scene and an initial message, then started, fed
 * messages and stopped. It raises events when it finishes, sends a message or ends.
 */
using System;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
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

        event EventHandler<IGameMessage> OnFihished;

        event EventHandler<IGameMessage> OnSendMessage;

        event EventHandler OnEnded;
    }
}
