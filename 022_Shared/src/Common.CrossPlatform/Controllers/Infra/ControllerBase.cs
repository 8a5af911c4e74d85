/*
 * Runs a tree of controllers through a fixed lifecycle and routes events through that tree.
 * Initialize, Start, Stop and Dispose each run the subclass hook for this node and pass the call
 * on to child controllers, and state checks reject or ignore calls made in the wrong order. Events
 * either dive from a node down through its children or bubble up through Parent links. Each node's
 * lazily built PropertyHolder is linked to its parent's holder by a PropertyDispatchEvent, which
 * dives through the subtree when a property is set or a child is added.
 */
using Core;
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using Evtero.Scene.V3;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.UI;
using XLog;

namespace SYDENOR.Common.Controllers.Infra
{
    public abstract class ControllerBase : IControllerBase, IDisposable
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(ControllerBase));

        /// <summary>
        /// Children are kept in insertion order. Diving events visit them from last to first, and
        /// Dispose removes them from the front.
        /// </summary>
        protected readonly List<IControllerBase> _childControllers;
        private readonly string _controllerName;
        /// <summary>
        /// The holder is created on first access, and the factory hooks PropertySet so every set
        /// property dives a PropertyDispatchEvent through this subtree.
        /// </summary>
        private readonly Lazy<PropertyHolder> _propertyStorageLazy;

        /// <summary>
        /// Start replaces this with a new source each time it starts from Initialized or Stopped,
        /// and Stop cancels it, so StopToken belongs to a single run.
        /// </summary>
        private CancellationTokenSource _stopToken;
        /// <summary>
        /// Initialize creates this source and Dispose cancels it before OnDispose runs.
        /// </summary>
        private CancellationTokenSource _disposeToken;
        protected ContainerNode Canvas;

        protected abstract void OnInitialize();

        protected abstract void OnStart();

        protected abstract void OnStop();

        protected abstract void OnDispose();

        public ControllerState State { get; private set; }

        public IControllerBase Parent { get; set; }

        public ILifetimeScope Scope { get; set; }

        public IViewContext ViewContext { get; protected set; }

        public PropertyHolder PropertyHolder
        {
            get
            {
                return _propertyStorageLazy.Value;
            }
        }

        /// <summary>
        /// Subclasses return false to silence this node's lifecycle and event log messages.
        /// </summary>
        protected virtual bool ShouldLogLifecycle
        {
            get
            {
                return true;
            }
        }

        public CancellationToken StopToken
        {
            get
            {
                if( _stopToken == null )
                {
                    Log.Error($"Property StopToken. _stopTokenSource is null. State is {State}. Controller type is {this._controllerName}.");
                }

                return _stopToken.Token;
            }
        }


        /// <summary>
        /// True from Start until Stop cancels the run's token. It reads StopToken, so it depends on
        /// Start having created the source.
        /// </summary>
        protected bool IsControllerAlive
        {
            get
            {
                return !StopToken.IsCancellationRequested;
            }
        }

        protected CancellationToken DisposeToken
        {
            get
            {
                return _disposeToken.Token;
            }
        }

        protected ControllerBase()
        {
            _childControllers = new List<IControllerBase>();
            _propertyStorageLazy = new Lazy<PropertyHolder>(
                                                            () =>
                                                            {
                                                                var holder = new PropertyHolder();
                                                                holder.PropertySet += OnPropertySet;
                                                                return holder;
                                                            }
                                                           );

            State = ControllerState.Created;
            _controllerName = GetType().Name;
        }

        /// <summary>
        /// ControllerBuilder.BuildAsync calls Initialize inline when this is true and through
        /// TaskUtils.Run otherwise.
        /// </summary>
        public virtual bool HasFastInitialization
        {
            get
            {
                return false;
            }
        }

        protected Task OnInitializeAsync()
        {
            throw new Exception("Method `ControllerBase::OnInitializeAsync` should be overriden for lazy flow.");
        }

        protected Task OnStartAsyncLazy()
        {
            throw new Exception("Method `ControllerBase::OnStartAsyncLazy` should be overriden for lazy flow.");
        }

        /// <summary>
        /// A running controller is stopped first, and only Initialized or Stopped controllers are
        /// then torn down. Calls in Created, Starting or Disposed state do nothing, so a second
        /// Dispose has no effect.
        /// </summary>
        public void Dispose()
        {
            if (State == ControllerState.Running)
            {
                Stop();
            }

            if (State == ControllerState.Initialized || State == ControllerState.Stopped)
            {
                if (ShouldLogLifecycle)
                {
                    Log.Trace($"Disposing '{_controllerName}'");
                }
                // RemoveController stops, disposes, detaches and removes the first child, so the
                // list shrinks on each pass until it is empty.
                while (_childControllers.Count > 0)
                {
                    RemoveController(_childControllers[0]);
                }
                _disposeToken.Cancel();
                OnDispose();
                // Reading PropertyHolder here builds the holder if it was never used, and the
                // handler added by the factory is then removed.
                PropertyHolder.PropertySet -= OnPropertySet;
                State = ControllerState.Disposed;
            }
        }

        /// <summary>
        /// Runs only from Created. OnInitialize runs first so that children it adds are initialized
        /// by the loop below, and State becomes Initialized only after that loop.
        /// </summary>
        public void Initialize()
        {
            // check on reinitialization
            if (State != ControllerState.Created)
            {
                throw new InvalidOperationException($"Initialize called with {State} state for {GetType()}");
            }

            _disposeToken = new CancellationTokenSource();

            if (ShouldLogLifecycle)
            {
                Log.Trace($"Initializing '{_controllerName}'");
            }
            OnInitialize();

            // Children already initialized elsewhere are skipped.
            foreach (var controller in _childControllers)
            {
                if (controller.State == ControllerState.Created)
                {
                    controller.Initialize();
                }
            }

            State = ControllerState.Initialized;
        }

        public Task InitializeAsync()
        {
            Initialize();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Initialized and Stopped controllers start. Running or Starting ones return at once,
        /// which also keeps a nested Start made during OnStart from running twice.
        /// </summary>
        public void Start()
        {
            if (State == ControllerState.Created || State == ControllerState.Disposed)
            {
                throw new InvalidOperationException($"Controller should be initialized before adding {_controllerName}");
            }

            if (State == ControllerState.Running || State == ControllerState.Starting)
            {
                return;
            }

            _stopToken = new CancellationTokenSource();

            if (ShouldLogLifecycle)
            {
                Log.Info($"Starting '{_controllerName}'");
            }
            // State is Starting, not Running, during OnStart, so AddController does not start
            // children added there; the loop below starts them instead.
            State = ControllerState.Starting;
            OnStart();
            
            // Iterates a snapshot, since a child's Start may change this list.
            foreach (var controller in _childControllers.ToArray())
            {
                controller.Start();
            }
            State = ControllerState.Running;
        }

        public Task StartAsync()
        {
            Start();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Waits for LifecycleStopped when the concrete controller implements ILifecycleStateAware,
        /// and otherwise completes at once.
        /// </summary>
        public Task StopAsync()
        {
            Stop();
            return (this as SYDENOR.Common.Controllers.ILifecycleStateAware)?.LifecycleStopped ?? Task.CompletedTask;
        }

        /// <summary>
        /// Only a Running controller does work. Created throws, and all other states are ignored.
        /// </summary>
        public void Stop()
        {
            switch (State)
            {
                case ControllerState.Created:
                    throw new InvalidOperationException($"Controller should be initialized before adding {_controllerName}");
                case ControllerState.Running:
                    if (ShouldLogLifecycle)
                    {
                        Log.Info($"Stopping '{_controllerName}'");
                    }
                    // The token is cancelled before the children stop and before OnStop, so work
                    // tied to StopToken sees the cancellation while teardown runs.
                    _stopToken.Cancel();
                    StopChildControllers();
                    OnStop();
                    State = ControllerState.Stopped;
                    break;
            }
        }

        private void StopChildControllers()
        {
            // A child that stops may change the list. Null entries are logged and skipped, and
            // only Running children are stopped.
            foreach (var controller in _childControllers.ToArray())
            {
                if (controller == null)
                {
                    var message = "ControllerBase.Stop: child is null. Stop " + _controllerName;
                    Log.Fatal(message);
                    continue;
                }

                if (controller.State == ControllerState.Running)
                {
                    controller.Stop();
                }
            }
        }

        /// <summary>
        /// If this node's holder already exists, a PropertyDispatchEvent dives into the new child
        /// so that its holder, and its descendants' holders, link up to this one. A child added to
        /// a Running parent is started at once, so it must already be initialized.
        /// </summary>
        public void AddController(IControllerBase controller)
        {
            controller.Parent = this;
            _childControllers.Add(controller);

            if (_propertyStorageLazy.IsValueCreated)
            {
                controller.DispatchDivingEvent(new PropertyDispatchEvent(null));
            }

            if (State == ControllerState.Running)
            {
                controller.Start();
            }
        }

        public Task AddControllerAsync(IControllerBase controller)
        {
            AddController(controller);
            return Task.CompletedTask;
        }

        public void RemoveController(IControllerBase controller)
        {
            // For a ControllerBase child, Stop throws in Created state, which leaves an
            // uninitialized child in the list.
            controller.Stop();
            controller.Dispose();
            controller.Parent = null;
            _childControllers.Remove(controller);
        }

        /// <summary>
        /// An event handled here stops here. Otherwise BubbleEvent hands it to Parent, and the root
        /// only logs it.
        /// </summary>
        public void DispatchBubblingEvent(IEvent e)
        {
            if (!HandleEvent(e))
            {
                BubbleEvent(e);
            }
            else
            {
                if (ShouldLogLifecycle)
                {
                    Log.Trace($"Handled event '{e.GetType().Name}' by '{_controllerName}'");
                }
            }
        }

        /// <summary>
        /// Returns true at the first node whose HandleEvent returns true. It checks this node, then
        /// each child from last added to first, each depth-first.
        /// </summary>
        public bool DispatchDivingEvent(IEvent e)
        {
            if (HandleEvent(e))
            {
                return true;
            }

            for (int i = _childControllers.Count - 1; i >= 0; i--)
            {
                if (_childControllers[i].DispatchDivingEvent(e))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnPropertySet(PropertyDispatchEvent @event)
        {
            DispatchDivingEvent(@event);
        }

        /// <summary>
        /// On a PropertyDispatchEvent the base handling relinks this holder to the parent's holder
        /// and returns false, so with base handling the event reaches every node of the subtree. A
        /// root clears its link only if its holder exists, which avoids building one.
        /// </summary>
        protected virtual bool HandleEvent(IEvent e)
        {
            if (e is PropertyDispatchEvent)
            {
                if (Parent != null)
                {
                    PropertyHolder.ParentPropertyHolder = Parent.PropertyHolder;
                }
                else if (_propertyStorageLazy.IsValueCreated)
                {
                    PropertyHolder.ParentPropertyHolder = null;
                }
            }
            return false;
        }

        public void RemoveAndAdd(IControllerBase oldController, IControllerBase newController)
        {
            // Either argument may be null, and the old child is removed before the new one is
            // added.
            if (oldController != null)
            {
                RemoveController(oldController);
            }

            if (newController != null)
            {
                AddController(newController);
            }
        }

        private void BubbleEvent(IEvent e)
        {
            if (Parent != null)
            {
                if (ShouldLogLifecycle)
                {
                    Log.Trace($"Passing event '{e.GetType().Name}' to parent");
                }
                Parent.DispatchBubblingEvent(e);
            }
            else
            {
                if (ShouldLogLifecycle)
                {
                    Log.Warn($"Event '{e.GetType().Name}' is unprocessed");
                }
            }
        }

        public void SetCanvas(ContainerNode canvas)
        {
            Canvas = canvas;
        }

        /// <summary>
        /// Stores the context and then calls OnViewContextChanged, the override point for reacting
        /// to the change.
        /// </summary>
        public void SetViewContext(IViewContext viewContext)
        {
            ViewContext = viewContext;
            OnViewContextChanged(viewContext);
        }

        protected virtual void OnViewContextChanged(IViewContext viewContext)
        {
            
        }
    }
}
