/*
 * Defers reel, entity and animation commands as closures in a FIFO queue and runs all of them
 * during this system's Update, so commands issued at any time take effect inside the update
 * sequence. The target systems come in through setter-only properties and must be set before
 * Update runs a command that uses them. Animation requests with a null entity are logged and
 * dropped at once instead of being queued.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;

namespace ReelsEngine.Systems
{
    public class CommandSystem : AbstractSystem, IAnimationSystemAware, IBrakingSystemAware, IAcceleratingSystemAware, IUpdateRenderSystemAware
    {
        /// <summary>
        /// The FIFO queue keeps commands in call order, so a Start followed by a Stop on one reel
        /// runs in that order.
        /// </summary>
        private readonly Queue<System.Action> _routineQueue;

        private AnimationSystem _animationSystem;
        private BrakingSystem _brakingSystem;
        private AcceleratingSystem _acceleratingSystem;
        private UpdateRenderSystem _updateRenderSystem;

        /// <summary>
        /// The properties are setter-only injection points. Closures read the field when they run,
        /// so a system set after enqueueing but before Update is still used.
        /// </summary>
        public AnimationSystem AnimationSystem
        {
            set { _animationSystem = value; }
        }
        public BrakingSystem BrakingSystem
        {
            set { _brakingSystem = value; }
        }
        public AcceleratingSystem AcceleratingSystem
        {
            set { _acceleratingSystem = value; }
        }
        public UpdateRenderSystem UpdateRenderSystem
        {
             set { _updateRenderSystem = value; }
        }

        public CommandSystem(Engine engine)
            : base(engine)
        {
            _routineQueue = new Queue<System.Action>();
        }
        protected void Enqueue(System.Action action)
        {
            _routineQueue.Enqueue(action);
        }

        /// <summary>
        /// The closure captures reel, velocity and time when the command is called; only the
        /// accelerating system is read later.
        /// </summary>
        public void Start(int reel, Vector2D velocity, float time)
        {
            System.Action method = delegate { _acceleratingSystem.StartReel(reel, velocity, time); };
            this.Enqueue(method);
        }
        public void StartEntity(int reel, int line, Vector2D velocity, float time)
        {
            System.Action method = delegate { _acceleratingSystem.StartEntity(reel, line, velocity, time); };
            this.Enqueue(method);
        }
        public void ChangeVelocity(int reel, Vector2D velocity, float time)
        {
            System.Action method = delegate { _acceleratingSystem.AccelerateReel(reel, velocity, time); };
            this.Enqueue(method);
        }
        public void Stop(int reel)
        {
            System.Action method = delegate { _brakingSystem.StopReel(reel); };
            this.Enqueue(method);
        }
        public void StopEntity(int reel, int line)
        {
            System.Action method = delegate { _brakingSystem.StopEntity(reel, line); };
            this.Enqueue(method);
        }
        public void SetVisible(Entity entity, bool isVisible)
        {
            Enqueue(() => _updateRenderSystem.SetVisible(entity, isVisible));
        }
        public void StartAnimation(Entity entity, FastString animation)
        {
            // The null check happens at enqueue time, and the debugger break happens only when a
            // debugger is attached.
            if (entity == null)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                Log.Error("StartAnimation: entity is null!");
                return;
            }
            System.Action method = delegate { _animationSystem.StartAnimation(entity, animation); };
            this.Enqueue(method);
        }
        public void StopAnimation(Entity entity, FastString animation)
        {
            if (entity == null)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                Log.Error("StopAnimation: entity is null!");
                return; 
            }
            System.Action method = delegate { _animationSystem.StopAnimation(entity, animation); };
            this.Enqueue(method);
        }
        public void StopAllAnimations()
        {
            System.Action method = delegate { _animationSystem.StopAllAnimations(); };
            this.Enqueue(method);
        }

        /// <summary>
        /// Count is checked on each pass, so commands enqueued by a running command also run in
        /// this same Update.
        /// </summary>
        public override void Update(GameTime time)
        {
            while (this._routineQueue.Count > 0)
            {
                var method = this._routineQueue.Dequeue();
                method();
            }
        }
        /// <summary>
        /// A single logger shared by all instances, named after this system.
        /// </summary>
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("CommandSystem");
    }
}
