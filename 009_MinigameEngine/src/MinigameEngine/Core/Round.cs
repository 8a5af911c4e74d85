/*
 * Runs one minigame round: it builds touchable components from its configuration on a scene,
 * passes each round message to them and to an optional executor, and turns executor completions
 * into events. Load rebuilds components only when the scene changes, and ProceedMessage handles
 * later messages. If no executor runs for a message's result, OnFihished is raised at once;
 * otherwise it is raised when the executor reports a method named like the current message's
 * result. PlayFinishAnimation follows the same pattern but raises OnEnded. Component touches
 * become OnSendMessage events that carry the current message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evtero.Scene;
using MinigameEngine.Core.Components;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Executor;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Core
{
    public class Round : EventBaseEntity, IRound
    {
        /// <summary>
        /// Used when the configuration gives no dim percent. The configured value is a percentage,
        /// so 30 becomes 0.3.
        /// </summary>
        private const double DefaultDim = 0.5;

        private readonly RoundConfiguration _configuration;
        private readonly ICommonService _service;
        private readonly IResourceManager _resourceManager;
        private readonly MiniGameExecute _execute;
        private readonly List<IRoundComponent> _components = new List<IRoundComponent>();
        /// <summary>
        /// Holds the last message passed in. Executor completions are matched against its Result
        /// name, and touches are sent with it.
        /// </summary>
        private IRoundMessage _currentMessage;
        /// <summary>
        /// Name of the pending finish-animation method, or null when none runs. OnExecuteEnded
        /// checks it before the current message.
        /// </summary>
        private string _finishMethod;

        public Round(RoundConfiguration configuration, TemplateHolder templateHolder, ICommonService service, IResourceManager resourceManager)
        {
            _configuration = configuration;
            _service = service;
            _resourceManager = resourceManager;

            // Enum.Parse ignores case but throws on an unknown name, so a bad type string makes
            // construction fail.
            Type = string.IsNullOrEmpty(configuration.Type)
                ? RoundType.Full
                : (RoundType)Enum.Parse(typeof(RoundType), configuration.Type, true);
            DimPercent = string.IsNullOrEmpty(configuration.DimPercent)
                ? DefaultDim
                : double.Parse(configuration.DimPercent, CultureInfo.InvariantCulture) / 100;

            if (configuration.Execute != null)
            {
                _execute = new MiniGameExecute(configuration.Execute, templateHolder, resourceManager);
                // The handler is attached only when an executor exists, and Dispose detaches it.
                _execute.OnExecuteEnded += OnExecuteEnded;
            }
        }

        public string Name { get { return _configuration.Name; } }

        public string SceneFile { get { return _configuration.Scene; } }

        public SceneObject Scene { get; private set; }

        public RoundType Type { get; private set; }

        public bool Jump { get { return _configuration.Jump; } }

        public double DimPercent { get; private set; }

        public bool IsStarted { get; private set; }

        public event EventHandler<IGameMessage> OnFihished;

        public event EventHandler<IGameMessage> OnSendMessage;

        public event EventHandler OnEnded;

        public void Load(SceneObject scene, IRoundMessage initMessage)
        {
            // Components are rebuilt only for a new scene; loading the same scene again keeps them
            // and just replays the message.
            if (Scene != scene)
            {
                DisposeComponents();
                Scene = scene;
                _service.CenterScene(scene, scene.Game);
                _service.FixSlotCoordinateSystemPosition(scene);

                var factory = new TouchableFactory(scene, _resourceManager);
                foreach (var componentConfiguration in _configuration.Components)
                {
                    var component = factory.Create(componentConfiguration);
                    var buttons = component as IButtonsComponent;
                    if (buttons != null)
                    {
                        // Touch handlers are detached in DisposeComponents before each component
                        // is disposed.
                        buttons.OnTouch += OnComponentTouch;
                    }
                    _components.Add(component);
                }
            }

            _currentMessage = initMessage;
            foreach (var component in _components)
            {
                // Components see the init message before the executor runs, so they are updated
                // even when the executor does nothing.
                component.ProceedMessage(initMessage);
            }
            if (_execute != null)
            {
                // The executor's return value is ignored here, so Load itself never raises
                // OnFihished.
                _execute.Execute(scene, initMessage.Result.ToString(), initMessage);
            }
        }

        public void Unload()
        {
            // Unload cleans up with true, the same value a forced Stop passes.
            DisposeComponents();
            if (_execute != null)
            {
                _execute.CleanUp(true);
            }
            if (Scene != null)
            {
                _resourceManager.Clear(Scene);
                Scene = null;
            }
        }

        public void Start()
        {
            IsStarted = true;
            // Components are enabled only here; Stop and PlayFinishAnimation disable them.
            EnableComponents(true);
        }

        public void Stop(bool force)
        {
            IsStarted = false;
            EnableComponents(false);
            if (_execute != null)
            {
                _execute.CleanUp(force);
            }
        }

        public void ProceedMessage(IRoundMessage message)
        {
            // A null message is dropped without raising any event.
            if (message == null)
            {
                return;
            }

            _currentMessage = message;
            foreach (var component in _components)
            {
                component.ProceedMessage(message);
            }

            // With no scene, no executor, or an executor that does not run this result, the round
            // finishes at once. Otherwise OnExecuteEnded raises the finish later. The Scene check
            // comes first, so Execute never gets a null scene.
            if (Scene == null || _execute == null || !_execute.Execute(Scene, message.Result.ToString(), message))
            {
                RaiseFinished(message);
            }
        }

        public void PlayFinishAnimation(IRoundMessage message)
        {
            EnableComponents(false);
            // Set before Execute, so the handler already sees the name if the executor reports
            // completion during Execute.
            _finishMethod = MessageResult.FinishAniamtion.ToString();
            if (Scene == null || _execute == null || !_execute.Execute(Scene, _finishMethod, message))
            {
                // Cleared when nothing runs, so a later completion with the same name is not taken
                // for this animation.
                _finishMethod = null;
                RaiseEvent(OnEnded, EventArgs.Empty);
            }
        }

        public SelectionInfo GetSelectionInfo()
        {
            // Only the first buttons component is asked; with none, the result is null.
            var buttons = _components.OfType<IButtonsComponent>().FirstOrDefault();
            return buttons != null ? buttons.GetSelectionInfo() : null;
        }

        public void Dispose()
        {
            // Unloads first, then detaches and disposes the executor, so no completion event
            // reaches a disposed round.
            Unload();
            if (_execute != null)
            {
                _execute.OnExecuteEnded -= OnExecuteEnded;
                _execute.Dispose();
            }
        }

        private void OnExecuteEnded(object sender, ExecuteArgs e)
        {
            var method = e.Element as string;
            // The finish animation is checked first, so its completion raises OnEnded and not
            // OnFihished. A non-string element becomes null and matches neither check.
            if (_finishMethod != null && method == _finishMethod)
            {
                _finishMethod = null;
                RaiseEvent(OnEnded, EventArgs.Empty);
                return;
            }

            // Completions whose name differs from the current message's result are ignored.
            if (_currentMessage != null && method == _currentMessage.Result.ToString())
            {
                RaiseFinished(_currentMessage);
            }
        }

        private void RaiseFinished(IRoundMessage message)
        {
            RaiseEvent(OnFihished, CreateGameMessage(message.SelectionArgs, message));
        }

        private void OnComponentTouch(object sender, SelectionEventArgs e)
        {
            RaiseEvent(OnSendMessage, CreateGameMessage(e, _currentMessage));
        }

        private IGameMessage CreateGameMessage(SelectionEventArgs selection, IRoundMessage message)
        {
            // The first share component decides IsShare; without one, the message's own flag is
            // used, or false for a null message. A missing selection is replaced by (-1, -1).
            var share = _components.OfType<IShareComponent>().FirstOrDefault();
            return new GameMessage
            {
                SelectionArgs = selection ?? new SelectionEventArgs(-1, -1),
                RoundMessage = message,
                IsShare = share != null ? share.IsShare : message != null && message.IsShare
            };
        }

        private void EnableComponents(bool enable)
        {
            foreach (var component in _components)
            {
                component.Enable = enable;
            }
        }

        private void DisposeComponents()
        {
            foreach (var component in _components)
            {
                var buttons = component as IButtonsComponent;
                if (buttons != null)
                {
                    buttons.OnTouch -= OnComponentTouch;
                }
                component.Dispose();
            }
            // Clearing the list lets Load build a fresh set for the next scene and keeps Unload
            // from disposing components twice.
            _components.Clear();
        }
    }
}
