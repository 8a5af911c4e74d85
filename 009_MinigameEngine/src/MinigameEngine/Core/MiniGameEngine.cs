/*
 * Builds one round per configured round and moves play between them, sending incoming messages
 * straight to the current round or through a queue that releases them one at a time. Start
 * subscribes the current round and handles one queued message. The round's finish, send-message
 * and end events then pull further messages, advance to the next round, or detach scenes.
 * Switching rounds loads the target on a thread-pool task while root scene events are blocked.
 * Rounds that share a scene file, or sit under a popup, are parked in a delay list so their scenes
 * are detached later, and Dispose cancels a shared token so pending loads stop quietly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene;
using MinigameEngine.Core.Helpers;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Executor;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Extensions;
using MinigameEngine.Infrastructure.Extensions.MiniGameExtenstions;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Manager;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Infrastructure.Sprites;

namespace MinigameEngine.Core
{
    public class MiniGameEngine : EventBaseEntity, IMiniGame, IDisposable
    {
        #region Consts & Fields
        private readonly IResourceManager _resourceManager;
        private readonly SceneObject _rootScene;
        /// <summary>
        /// Rounds whose scenes stay attached after they stop being current; AddToDelayRounds keeps
        /// at most one entry per scene file.
        /// </summary>
        private readonly List<IRound> _delayRemoveRounds;
        private readonly List<IRound> _roundCollection;
        /// <summary>
        /// Messages waiting for the current round to finish; ProceedQuery hands them out one per
        /// call.
        /// </summary>
        private readonly QueueManager<IMessageCore> _queue;
        /// <summary>
        /// Overlay added behind popup rounds; it becomes null after ClearGameResources disposes it.
        /// </summary>
        private IFadeElement _dimmedScene;
        private readonly ICommonService _service;
        private CancellationTokenSource _tokenSource;
        /// <summary>
        /// Kept apart from _tokenSource so cancellation checks still work after ClearGameResources
        /// sets the source to null.
        /// </summary>
        private CancellationToken _token;
        #endregion

        #region Events
        public event EventHandler<IGameMessage> OnGameEnded;
        public event EventHandler<RoundReadyEventArgs> OnRoundReady;
        public event EventHandler OnRoundLoaded;

        public event EventHandler<SelectionEventArgs> OnUserSelection;
        #endregion

        #region PublicProperties
        public IRound CurrentRound { get; private set; }
        /// <summary>
        /// Gives -1 when there is no current round; LastRoundIndex gives -1 for an empty round
        /// list.
        /// </summary>
        public int CurrentRoundIndex { get { return _roundCollection.IndexOf(CurrentRound); } }
        public int LastRoundIndex { get { return _roundCollection.Count - 1; } }
        #endregion

        #region Ctors

        public MiniGameEngine(SceneObject rootScene, MiniGameConfiguration configuration, IFadeElement fadeElement, ICommonService service, IResourceManager resourceManager)
        {
            _dimmedScene = fadeElement;
            _service = service;
            _resourceManager = resourceManager;
            _queue = new QueueManager<IMessageCore>();

            _rootScene = rootScene;

            _roundCollection = new List<IRound>();
            _delayRemoveRounds = new List<IRound>();

            // All rounds share one template holder and are built in configuration order, so a
            // message Index is a position in configuration.Rounds.
            var templateHolder = new TemplateHolder(configuration.TemplateConfiguration);
            foreach (var round in configuration.Rounds)
            {
                _roundCollection.Add(new Round(round, templateHolder, service, resourceManager));
            }
            _tokenSource = new CancellationTokenSource();
            _token = _tokenSource.Token;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Needs LoadRound or GoToRound to have set CurrentRound first. The start animation message
        /// is queued ahead of the extra messages, and only one message is handled here; the rest
        /// wait for OnRoundFihished.
        /// </summary>
        public void Start(INextRoundMessage initMessage, IEnumerable<IMessageCore> messages = null)
        {
            if (CurrentRound == null)
            {
                throw new ArgumentException("Round not loaded.");
            }
            SubscribeRound(CurrentRound);
            if (initMessage.PlayStartAnimation)
            {
                // The cast needs initMessage.RoundMessage to be a RoundMessage and throws
                // otherwise; the copy only changes Result to StartAnimation.
                var message = new RoundMessage((RoundMessage)initMessage.RoundMessage) { Result = MessageResult.StartAnimation };
                _queue.Enqueue(message);
            }
            if (messages != null)
            {
                _queue.Enqueue(messages);
            }
            ProceedQuery();
        }

        public void Stop()
        {
            if (CurrentRound != null)
            {
                CurrentRound.Stop(false);
            }
        }

        /// <summary>
        /// With forse or message.Force the queue is bypassed. Otherwise the queue decides whether a
        /// message comes back to be handled now, and null means nothing is handled yet.
        /// </summary>
        public void ProceedMessage(IMessageCore message, bool forse = false)
        {
            if (forse || message.Force)
            {
                ProceedMessageCore(message);
            }
            else
            {
                var msg = _queue.Proceed(message);
                if (msg != null)
                {
                    ProceedMessageCore(msg);
                }
            }
        }

        #region LoadRound
        /// <summary>
        /// Loads on the caller's thread and sets CurrentRound without subscribing to its events;
        /// Start does the subscribing.
        /// </summary>
        public void LoadRound(INextRoundMessage message)
        {
            CurrentRound = LoadRoundCore(message.Index, message.RoundMessage);
            RaiseEvent(OnRoundLoaded, EventArgs.Empty);
        }
        #endregion
        #endregion

        #region Subscribe
        private void OnRoundSendMessage(object sender, IGameMessage e)
        {
            // An end flag or a FinishGame send ends the game. An accepted answer on a jumping
            // round advances, so with CurrentRoundIndex 2 GoToRound gets index 3, which throws if
            // 3 is past LastRoundIndex and the engine is not disposed. Anything else goes out as a
            // user selection.
            if (e.IsEnded || e.SelectionArgs.SendType == SendType.FinishGame)
            {
                //finish game
                RaiseEvent(OnGameEnded, e);
            }
            else if (e.SelectionArgs.SendType == SendType.AcceptAnswer && ((IRound)sender).Jump)
            {
                GoToRound(new NextRoundMessage(CurrentRoundIndex + 1, e.RoundMessage));
            }
            else
            {
                RaiseEvent(OnUserSelection, e.SelectionArgs);
            }
        }

        /// <summary>
        /// Queued messages come first. Only when the queue is empty does the engine report the
        /// round ready, and it then starts the round if it has not started and Picks is above 0.
        /// </summary>
        private void OnRoundFihished(object sender, IGameMessage gameMessage)
        {
            if (!ProceedQuery())
            {
                RaiseEvent(OnRoundReady, new RoundReadyEventArgs(CurrentRoundIndex, gameMessage.RoundMessage));
                if (!CurrentRound.IsStarted && gameMessage.RoundMessage.Picks > 0)
                {
                    CurrentRound.Start();
                }
            }
        }

        /// <summary>
        /// Unlocks the root scene and stops the ended round. If a parked round uses the same scene
        /// file, that scene is still in use and nothing is cleared. Otherwise the ended round and
        /// the parked rounds are cleared, except that a non-jumping popup keeps the last parked
        /// round. For example, with parked [A, B] and popup P ending, A is cleared and B stays
        /// under the popup.
        /// </summary>
        private void OnRoundEnded(object sender, EventArgs e)
        {
            LockGame(false);
            var round = sender as IRound;
            if (round != null)
            {
                round.OnEnded -= OnRoundEnded;
                round.Stop(true);
                if (_delayRemoveRounds.Any(r => r.SceneFile == round.SceneFile))
                {
                    return;
                }
                ClearRoundResources(round);
                var rounds = new List<IRound>();
                foreach (var removedRound in _delayRemoveRounds)
                {
                    if (round.Type != RoundType.Popup || round.Jump || _delayRemoveRounds.IndexOf(removedRound) != _delayRemoveRounds.Count - 1)
                    {
                        ClearRoundResources(removedRound as Round);
                        rounds.Add(removedRound);
                    }
                }
                foreach (var roundForClearing in rounds)
                {
                    _delayRemoveRounds.Remove(roundForClearing);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns whether a queued message was taken and handled, which tells OnRoundFihished
        /// whether the round is idle.
        /// </summary>
        private bool ProceedQuery()
        {
            var msg = _queue.Proceed();
            if (msg != null)
            {
                ProceedMessageCore(msg);
            }
            return msg != null;
        }

        /// <summary>
        /// Any other message reaches the round as an IRoundMessage, which is null if the message is
        /// not one, and is dropped when no round is current.
        /// </summary>
        private void ProceedMessageCore(IMessageCore message)
        {
            //if messages is next round  - load next round
            var nextRoundMessage = message as INextRoundMessage;
            if (nextRoundMessage != null)
            {
                GoToRound(nextRoundMessage);
            }
            else if (CurrentRound != null)
            {
                CurrentRound.ProceedMessage(message as IRoundMessage);
            }
        }

        /// <summary>
        /// An out-of-range index throws, but after Dispose it returns silently because the round
        /// list has been cleared.
        /// </summary>
        private void GoToRound(INextRoundMessage initMessage)
        {
            if (_roundCollection.Count <= initMessage.Index)
            {
                if (_token.IsCancellationRequested)
                {
                    return;
                }
                throw new ArgumentException("There are not avaiable round.");
            }
            GoToRoundAsync(initMessage);
        }

        /// <summary>
        /// Async void, so every exception is handled here: cancellation is swallowed, and other
        /// errors are rethrown only while the engine is not disposed. The old round is unsubscribed
        /// before the load so its events cannot reach the engine during the switch.
        /// </summary>
        private async void GoToRoundAsync(INextRoundMessage initMessage)
        {
            try
            {
                try
                {
                    // lock game window
                    LockGame(true);
                    UnSubscribeRound(CurrentRound);
                    IRound currentRound = await Task.Run(() => LoadRoundCore(initMessage.Index, initMessage.RoundMessage), _token);
                    _token.ThrowIfCancellationRequested();
                    // When a finish animation plays, the lock stays on until LockGame(false) is
                    // called again, for example by OnRoundEnded; otherwise the game unlocks at
                    // once.
                    if (CurrentRound != null && initMessage.PlayFinishAnimation)
                    {
                        CurrentRound.PlayFinishAnimation(initMessage.RoundMessage);
                    }
                    else
                    {
                        LockGame(false);
                    }
                    CurrentRound = currentRound;
                    // Queued messages belonged to the previous round, so they are dropped before
                    // Start queues the new round's start animation.
                    _queue.Clear();
                    Start(initMessage);
                    RaiseEvent(OnRoundLoaded, EventArgs.Empty);
                }
                catch (OperationCanceledException)
                {
                }
            }
            catch
            {
                if (!_token.IsCancellationRequested)
                {
                    throw;
                }
            }
        }
        private void LockGame(bool needToLock)
        {
            _rootScene.BlockEvents = needToLock;
        }
        /// <summary>
        /// If the round's scene is already attached, it is reused as-is and only OnEnded is hooked
        /// again. Rounds with the same scene file compared without case reuse the current scene and
        /// park the current round. A full round or a jumping popup unparks the current round's file
        /// instead.
        /// </summary>
        private IRound LoadRoundCore(int index, IRoundMessage initMessage)
        {
            try
            {
                IRound round = _roundCollection[index];
                if (round.Scene != null && _rootScene.Components.All.Contains(round.Scene))
                {
                    if (initMessage.IsRemoveFromDelayRounds)
                    {
                        RemoveFromDelayRounds(round);
                    }
                    round.OnEnded += OnRoundEnded;
                    return round;
                }
                bool isShare = IsShareRound(CurrentRound, round);
                SceneObject roundScene = (isShare && CurrentRound.Scene != null)
                    ? CurrentRound.Scene
                    : _resourceManager.LoadScene(round.SceneFile, "root");

                if (isShare)
                {
                    AddToDelayRounds(CurrentRound);
                }
                else
                {
                    if (round.Type != RoundType.Popup || round.Jump)
                    {
                        RemoveFromDelayRounds(CurrentRound);
                    }
                }
                // Full rounds draw by reverse index: with 5 rounds, index 0 gets 5 and index 4
                // gets 1. All other types use the footer draw order.
                roundScene.DrawOrder = round.Type == RoundType.Full
                    ? _roundCollection.Count - index
                    : _service.FooterDrawOrder;
                round.Load(roundScene, initMessage);
                round.OnEnded += OnRoundEnded;
                if (round.Type == RoundType.Popup)
                {
                    // A jumping popup with no current round also loads the next round, at index +
                    // 1, as the current round beneath it. Otherwise the current round is parked so
                    // its scene stays visible under the popup.
                    if (CurrentRound == null && round.Jump)
                    {
                        CurrentRound = LoadRoundCore(index + 1, initMessage);
                    }
                    else
                    {
                        AddToDelayRounds(CurrentRound);
                    }
                    DimScene(_rootScene, true, (float)round.DimPercent);
                }//dim
                if (!_rootScene.Components.All.Contains(roundScene))
                {
                    _rootScene.AddSceneAsChild(roundScene);
                }
                return round;
            }
            catch (Exception)
            {
                // After Dispose, any load failure becomes an OperationCanceledException, which
                // GoToRoundAsync swallows; otherwise the original exception is rethrown.
                _token.ThrowIfCancellationRequested();
                throw;
            }
        }

        private bool IsShareRound(IRound currentRound, IRound round)
        {
            if (currentRound == null) { return false; }
            return String.Compare(currentRound.SceneFile, round.SceneFile, StringComparison.OrdinalIgnoreCase) == 0;
        }
        /// <summary>
        /// Popups also remove the dim overlay, scenes are detached through the UI thread, and only
        /// jumping rounds are unloaded.
        /// </summary>
        private void ClearRoundResources(IRound round)
        {
            if (round != null)
            {
                if (round.Type == RoundType.Popup)
                {
                    DimScene(_rootScene, false);
                }
                if (round.Scene != null)
                {
                    _rootScene.RemoveSceneInUiThread(round.Scene);
                }
                if (round.Jump)
                {
                    round.Unload();
                }
            }
        }
        private void SubscribeRound(IRound round)
        {
            if (round != null)
            {
                // Unsubscribing first means calling Start again on the same round does not attach
                // the handlers twice.
                UnSubscribeRound(round);
                round.OnFihished += OnRoundFihished;
                round.OnSendMessage += OnRoundSendMessage;
            }
        }

        private void UnSubscribeRound(IRound round)
        {
            if (round != null)
            {
                round.OnFihished -= OnRoundFihished;
                round.OnSendMessage -= OnRoundSendMessage;
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            // Cancelling before clearing lets an in-flight GoToRoundAsync or LoadRoundCore see the
            // token and exit without throwing.
            _tokenSource.Cancel();
            ClearGameResources();
        }

        private void ClearGameResources()
        {
            _tokenSource.Dispose();
            _tokenSource = null;
            _queue.Clear();
            SharedExecutes.Instance.Dispose();
            foreach (var round in _roundCollection)
            {
                UnSubscribeRound(round);
                round.OnEnded -= OnRoundEnded;
                round.Stop(true);
                if (_rootScene.Components.All.Contains(round.Scene))
                {
                    _rootScene.RemoveSceneInUiThread(round.Scene);
                }
                round.Dispose();
            }
            _roundCollection.Clear();
            _delayRemoveRounds.Clear();
            if (_dimmedScene != null)
            {
                _dimmedScene.Dispose();
                _dimmedScene = null;
            }
        }
        #endregion

        /// <summary>
        /// The overlay's DrawOrder is FooterDrawOrder - 1, one below the order LoadRoundCore gives
        /// popups. Undimming ignores fade and detaches the overlay only if it is attached.
        /// </summary>
        private void DimScene(SceneObject scene, bool isDim, float fade = 0.5f)
        {
            if (isDim && _dimmedScene != null)
            {
                _dimmedScene.Fade = fade;
                _dimmedScene.DrawOrder = _service.FooterDrawOrder - 1;

                scene.AddSceneAsChild(_dimmedScene.SceneElement);
            }
            else
            {
                if (_dimmedScene != null && scene.Components.All.Contains(_dimmedScene.SceneElement))
                {
                    scene.RemoveSceneInUiThread(_dimmedScene.SceneElement);
                }
            }
        }

        /// <summary>
        /// Skips the round when any parked round already has the same scene file.
        /// </summary>
        private void AddToDelayRounds(IRound round)
        {
            if (_delayRemoveRounds.All(r => r.SceneFile != round.SceneFile))
            {
                _delayRemoveRounds.Add(round);
            }
        }
        /// <summary>
        /// Removes every parked round with the same scene file, not only this round; a null round
        /// is ignored.
        /// </summary>
        private void RemoveFromDelayRounds(IRound round)
        {
            if (round == null) { return; }
            var rounds = _delayRemoveRounds.Where(r => r.SceneFile == round.SceneFile).ToArray();
            foreach (var shareRound in rounds)
            {
                _delayRemoveRounds.Remove(shareRound);
            }
        }
    }
}
