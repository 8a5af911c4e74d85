/*
 * Drives an animated reel display by building one entity per reel cell and a pipeline of systems
 * over a shared entity engine. The required call order is `Initialize`, then `Configure`, then
 * `Update` once per frame. Public commands such as `Start`, `Stop` and `StartEntity` convert
 * velocities and durations into per-frame units and pass them to the command system. Stop,
 * acceleration and direction-change callbacks from the systems come back through the protected
 * `On*` methods. Those methods keep per-reel bit masks and raise the public events. The entity
 * cache, indexed by reel and line, is shared by the systems, the icon enumerator and the
 * stopped-entity lookups.
 */
using System;
using System.Collections.Generic;

using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;

using ReelsEngine.Components;
using ReelsEngine.Systems;
using ReelsEngine.ReelsSceneObjects;

namespace ReelsEngine
{
    public class ReelEngine : IUpdateable, IEntityCacheProvider, ReelEngineBase
    {
        private readonly FrameCounter _fpsCounter;

        protected UpdateRenderSystem renderSystem;
        protected CommandSystem commandSystem;
        protected AfterBrakingSystem afterBrakingSystem;
        protected AnimationSystem animationSystem;
        protected BrakingSystem brakingSystem;
        protected AcceleratingSystem accelerationSystem;
        protected MovementSystem movementSystemSystem;
        protected PortalSystem portalSystem;
        protected SymbolPlacementSystem placmentSystem;
        protected BrakingCalculationSystem brakingCalculationSystem;
        protected EntityCacheMappingSystem entityCacheMappingSystem;

        private bool active;
        private int updateOrder;

        private Engine _engine;
        private IIconEnumerator _iconEnumerator;
        private IIconModel _iconModel;
        private IReelsConfig _config;
        private InternalReelsConfig _internalConfig;

        private IReelsIconsObject _iconRenderObject;
        private IReelsIconsObject _animIconRenderObject;

        /// <summary>
        /// Bit N is set while reel N is moving and cleared when it stops; since C# masks an int
        /// shift count to five bits, reel indices are meaningful only from 0 to 31.
        /// </summary>
        private int reelStopMask;
        /// <summary>
        /// Bit N is set when reel N is started and cleared when it reports full acceleration.
        /// </summary>
        private int reelAccelerateMask;
        /// <summary>
        /// Despite its name this is a counter, not a bit mask; see `OnReelDirectionChange`.
        /// </summary>
        private int directionChangeMask;
        private readonly IEntityCache _entityCache;

        public event Action<int> ReelStarting;
        public event Action<int> ReelStoped;
        public event Action SlotsStoped;

        public event Action<int> ReelAccelerated;
        public event Action SlotsAccelerated;

        public event Action<Entity> EntityAccelerated;
        public event Action<Entity> EntityStoped;

        public event Action<int> ReelDirectionChange;

        public ReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator)
        {
            _fpsCounter = new FrameCounter(10);

            _engine = new Engine(game, 21);
            _iconRenderObject = iconRenderObject;
            _animIconRenderObject = animIconRenderObject;
            _iconModel = iconModel;
            _config = config;
            _iconEnumerator = iconEnumerator;

            _entityCache = new DefaultEntityCache(config.ReelCount);
        }

        #region public
        /// <summary>
        /// Steps run in dependency order. The internal config must exist before `CreateSystems`
        /// uses it. The systems must exist before `InitializeIconEnumerator` hands two of them to
        /// the enumerator, or the enumerator would receive nulls. The entities are created last.
        /// </summary>
        public virtual void Initialize()
        {
            _engine.Initialize();

            _internalConfig = CreateInternalConfig(_config);

            CreateSystems();
            InitializeIconEnumerator();
            InitializeEntities();
            InitializeAnimationEntity();
        }
        
        private bool _configured;
        
        /// <summary>
        /// Requires `Initialize` to have run, because it wires systems and reads the entity cache.
        /// Calls after the first return at once, so events are not subscribed twice and systems are
        /// not registered twice.
        /// </summary>
        public virtual void Configure()
        {
            if (_configured)
                return;

            ConfigureSystems();
            RegisterSystems();
            ConfigureEntities();

            _configured = true;
        }

        /// <summary>
        /// The returned config wraps `_config`.
        /// </summary>
        protected virtual InternalReelsConfig CreateInternalConfig(IReelsConfig config)
        {
            return new InternalReelsConfig(_config);
        }

        /// <summary>
        /// The enumerator is optional-aware: each system reference is injected only if the
        /// enumerator implements the matching interface, so plain enumerators are left untouched.
        /// </summary>
        protected virtual void InitializeIconEnumerator()
        {
            var placmentSystemAware = _iconEnumerator as ISymbolPlacementSystemAware;
            if (placmentSystemAware != null)
                placmentSystemAware.SymbolPlacementSystem = placmentSystem;

            var mappingSystemAware = _iconEnumerator as IEntityCacheSystemAware;
            if (mappingSystemAware != null)
                mappingSystemAware.EntityCacheMappingSystem = entityCacheMappingSystem;
        }

        public InternalReelsConfig InternalConfig
        {
            get { return _internalConfig; }
        }

        public IReelsIconsObject IconRenderObject
        {
            get { return _iconRenderObject; }
        }

        public IReelsIconsObject AnimationIconRenderObject 
        {
            get { return _animIconRenderObject; }
        }

        public IIconEnumerator IconEnumerator
        {
            get { return _iconEnumerator; }
        }

        public virtual void Dispose()
        {
            Active = false;
        }

        public IReelsConfig ReelConfig 
        { 
            get { return _config; } 
        }

        public IIconModel IconModel
        {
            get { return _iconModel; }
        }

        public Engine EntitiesEngine
        {
            get { return _engine; }
        }

        public IEntityCache EntityCache
        {
            get { return _entityCache; }
        }


        /// <summary>
        /// Marks the reel as moving in both masks before queueing the command, so `GetStopedEntity`
        /// returns null for it from this call onward. Time is divided by the frame length, treating
        /// it as milliseconds: 500 ms at 60 FPS becomes 30 frames.
        /// </summary>
        public virtual void Start(int reelIndex, Vector2D velocity, float time)
        {
            reelStopMask |= 1 << reelIndex;
            reelAccelerateMask |= 1 << reelIndex;

            commandSystem.Start(reelIndex, CalculateVelocityInFrames(velocity), time / FrameLength);

            var handler = ReelStarting;
            if (handler != null)
                handler(reelIndex);
        }

        public virtual void ChangeVelocity(int reelIndex, Vector2D velocity, float time)
        {
            commandSystem.ChangeVelocity(reelIndex, CalculateVelocityInFrames(velocity), time/FrameLength);
        }

        /// <summary>
        /// Win tapes are handed to the enumerator before the stop command is queued, so they are
        /// already in place when braking begins.
        /// </summary>
        public virtual void Stop(int reelIndex, IEnumerable<int> winTapes) 
        {
            IconEnumerator.SetWinTapes(reelIndex, winTapes);
            commandSystem.Stop(reelIndex);
        }


        /// <summary>
        /// Only the stop mask is set, not the acceleration mask. A later `OnReelStoped` for this
        /// reel therefore clears it and can complete `SlotsStoped`, while `SlotsAccelerated`
        /// ignores single-entity starts.
        /// </summary>
        public virtual void StartEntity(int reel, int line, Vector2D velocity, float time)
        {
            reelStopMask |= 1 << reel;
            var velInFrames = CalculateVelocityInFrames(velocity);
            commandSystem.StartEntity(reel, line, velInFrames, time / FrameLength);
        }

        /// <summary>
        /// Milliseconds per frame; for example, FPS 60 gives 16.67.
        /// </summary>
        protected float FrameLength
        {
            get { return 1000f / InternalConfig.FPS; }
        }

        /// <summary>
        /// Converts units-per-second into units-per-frame. For example, X = 600 at 60 FPS gives 600
        /// / 1000 × 16.67 = 10 per frame.
        /// </summary>
        protected Vector2D CalculateVelocityInFrames(Vector2D velocity)
        {
            float frameLength = FrameLength;
            Vector2D velocityInFrames = new Vector2D(velocity.X / 1000 * frameLength, velocity.Y / 1000 * frameLength);
            return velocityInFrames;
        }

        public virtual void StopEntity(int reel, int line, int winIndex)
        {
            IconEnumerator.SetWinIndex(reel, line, winIndex);
            commandSystem.StopEntity(reel, line);
        }

        public virtual void SetVisible(Entity entity, bool isVisible)
        {
            commandSystem.SetVisible(entity, isVisible);
        }

        public virtual void StartAnimation(Entity entity, FastString animation = null)
        {
            commandSystem.StartAnimation(entity, animation ?? FastString.Empty);
        }

        public virtual void StopAnimation(Entity entity, FastString animation = null)
        {
            commandSystem.StopAnimation(entity, animation ?? FastString.Empty);
        }

        public virtual void StopAllAnimations()
        {
            commandSystem.StopAllAnimations();
        }

        /// <summary>
        /// Returns the cached entity only when the reel's moving bit is clear and both indices are
        /// below the configured counts; otherwise it returns null.
        /// </summary>
        public virtual Entity GetStopedEntity(int reelIndex, int lineIndex)
        {
            if ((reelStopMask & (1 << reelIndex)) == 0 &&
                        reelIndex < InternalConfig.ReelCount &&
                        lineIndex < InternalConfig.LineCount)
            {
                return _entityCache[reelIndex, lineIndex];
            }

            return null;
        }

        /// <summary>
        /// Yields -1 when the cell is still moving or out of range; otherwise it yields the
        /// entity's `DrawableIndex` component.
        /// </summary>
        public int GetStopedIconIndex(int reelIndex, int lineIndex)
        {
            var e = GetStopedEntity(reelIndex, lineIndex);
            if (e != null)
            {
                var iconIndex = EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
                return e.Get<int>(iconIndex);
            }

            return -1;
        }
        #endregion

        #region protected
        /// <summary>
        /// Reaching a zero mask means every started reel has now stopped. For example, reels 0 and
        /// 2 started give a mask of 5. Stopping reel 0 leaves 4, and stopping reel 2 leaves 0,
        /// which raises `SlotsStoped` once after `ReelStoped(2)`.
        /// </summary>
        protected virtual void OnReelStoped(int reel)
        {
            reelStopMask &= ~(1 << reel);

            var handler = ReelStoped;
            if (handler != null)
                handler(reel);

            if (reelStopMask == 0)
            {
                if (SlotsStoped != null)
                    SlotsStoped();
            }
        }

        /// <summary>
        /// Counts direction-change notifications and raises `ReelDirectionChange` once every
        /// `LineCount` calls, passing the reel of the last call before resetting. With LineCount 3,
        /// the third call fires the event and the fourth starts a new count.
        /// </summary>
        protected void OnReelDirectionChange(int reel)
        {
            ++directionChangeMask;
            if (directionChangeMask == _internalConfig.LineCount)
            {
                directionChangeMask = 0;
                var handler = ReelDirectionChange;
                if (handler != null)
                    handler(reel);
            }

        }  
      
        /// <summary>
        /// Same pattern as `OnReelStoped`: `SlotsAccelerated` fires when the last reel started
        /// through `Start` has reported acceleration.
        /// </summary>
        protected virtual void OnReelAccelerated(int reel)
        {
            reelAccelerateMask &= ~(1 << reel);

            var handler = ReelAccelerated;
            if (handler != null)
                handler(reel);

            if (reelAccelerateMask == 0)
            {
                if (SlotsAccelerated != null)
                    SlotsAccelerated();
            }
        }

        protected virtual void OnEntityAccelerated(Entity entity)
        {
            var handler = EntityAccelerated;
            if (handler != null)
                handler(entity);
        }

        protected virtual void OnEntityStoped(Entity entity)
        {
            var handler = EntityStoped;
            if (handler != null)
                handler(entity);
        }

        protected virtual void InitializeEntities()
        {
            for (int i = 0; i < InternalConfig.ReelCount; ++i)
            {
                for (int j = InternalConfig.LineCount - 1; j >= 0; --j)
                {
                    var entity = new Entity(_engine);
                    var line = ReelConfig.LineCount - j - 1;

                    entity.AddComponent(ComponentNames.Position, CalculateEntityPosition(i, line));
                    entity.AddComponent(ComponentNames.EnumerationIndex, (uint)j);
                    entity.AddComponent(ComponentNames.ReelIndex, i);
                    entity.AddComponent(ComponentNames.LineIndex, line);
                    entity.AddComponent(ComponentNames.DrawableIndex, 0);
                    entity.AddComponent(ComponentNames.Visible, true);
                    entity.Register();

                    _entityCache[i, line] = entity;
                }
            }
        }

        /// <summary>
        /// First pass: it tells the enumerator each cell's enumeration index so it can map win
        /// indices to cells.
        /// </summary>
        protected virtual void ConfigureEntities()
        {
            var enumerationIndex = _engine.GetComponentIndex(ComponentNames.EnumerationIndex);

            for (int i = 0; i < _config.ReelCount; i++)
            {
                for (int j = 0; j < _config.LineCount; j++)
                {
                    var e = _entityCache[i, j];
                    var ei = e.Get<uint>(enumerationIndex);
                    _iconEnumerator.SetMappedWinIndex(i, j, ei);
                }
            }

            entityCacheMappingSystem.ClearReferences();

            // Second pass: within each reel, entities are sorted by ascending enumeration index so
            // `GetNext` is called in that order, and the icons it returns are assigned in that
            // sequence.
            var drawableIndex = _engine.GetComponentIndex(ComponentNames.DrawableIndex);
            var comparer = new EntityEnumerationComparer(enumerationIndex);

            for (int i = 0; i < _internalConfig.ReelCount; ++i)
            {
                var sortedEntities = _entityCache[i];
                // Sorts the array obtained from the cache for reel i in place, using the comparer
                // below.
                Array.Sort(sortedEntities, comparer);
                foreach (var entity in sortedEntities)
                {
                    var ei = entity.Get<uint>(enumerationIndex);
                    entity.Set(drawableIndex, _iconEnumerator.GetNext(i, ei));
                }
            }
        }

        /// <summary>
        /// Creates a single uncached entity holding the set of running interval actions under
        /// `ProcessAnimation`.
        /// </summary>
        protected virtual void InitializeAnimationEntity()
        {
            var entity = new Entity(_engine);
            entity.AddComponent(ComponentNames.ProcessAnimation, new SetArray<Evtero.Actions.AbstractIntervalAction>());
            entity.Register();
        }

        protected virtual Vector2D CalculateEntityPosition(int reelIndex, int line)
        {
            return new Vector2D((float)Math.Ceiling(reelIndex * InternalConfig.SymbolSize.X + InternalConfig.Offset.X) , line * InternalConfig.SymbolSize.Y);
        }

        protected virtual void CreateSystems()
        {
            animationSystem = new AnimationSystem(_engine, _iconModel);
            brakingSystem = new BrakingSystem(_engine);
            accelerationSystem = new AcceleratingSystem(_engine, _internalConfig);
            movementSystemSystem = new MovementSystem(_engine);
            portalSystem = new PortalSystem(_engine, _internalConfig);
            placmentSystem = new SymbolPlacementSystem(_engine, _iconEnumerator, _internalConfig);
            renderSystem = new UpdateRenderSystem(_engine, _internalConfig, _iconModel, _iconRenderObject, _animIconRenderObject);
            commandSystem = new CommandSystem(_engine);
            brakingCalculationSystem = new BrakingCalculationSystem(_engine, _internalConfig, _iconEnumerator);
            afterBrakingSystem = new AfterBrakingSystem(_engine, _internalConfig, _iconEnumerator, _entityCache);
            entityCacheMappingSystem = new EntityCacheMappingSystem(_engine, _entityCache);
        }

        /// <summary>
        /// Wires the command system to the systems it drives and routes system events into the
        /// `On*` handlers. It gives each system a distinct `UpdateOrder`, rising from the command
        /// system at 100 to animation at 10000.
        /// </summary>
        protected virtual void ConfigureSystems()
        {
            commandSystem.AnimationSystem = animationSystem;
            commandSystem.BrakingSystem = brakingSystem;
            commandSystem.AcceleratingSystem = accelerationSystem;
            commandSystem.UpdateRenderSystem = renderSystem;

            afterBrakingSystem.ReelStoped += OnReelStoped;
            afterBrakingSystem.EntityStoped += OnEntityStoped;
            accelerationSystem.ReelAccelerated += OnReelAccelerated;
            accelerationSystem.EntityAccelerated += OnEntityAccelerated;
            brakingSystem.DirectionChange += OnReelDirectionChange;

            commandSystem.UpdateOrder = 100;
            accelerationSystem.UpdateOrder = 200;
            brakingCalculationSystem.UpdateOrder = 300;
            brakingSystem.UpdateOrder = 400;
            afterBrakingSystem.UpdateOrder = 500;
            movementSystemSystem.UpdateOrder = 600;
            portalSystem.UpdateOrder = 700;
            placmentSystem.UpdateOrder = 800;
            renderSystem.UpdateOrder = 900;
            entityCacheMappingSystem.UpdateOrder = 1000;
            animationSystem.UpdateOrder = 10000;
        }

        protected virtual void RegisterSystems()
        {
            accelerationSystem.Register();

            brakingCalculationSystem.Register();
            brakingSystem.Register();
            afterBrakingSystem.Register();

            movementSystemSystem.Register();
            portalSystem.Register();
            placmentSystem.Register();
            renderSystem.Register();
            commandSystem.Register();
            animationSystem.Register();

            entityCacheMappingSystem.Register();
        }
        #endregion

        #region IUpdateable Members

        /// <summary>
        /// Orders entities by their unsigned `EnumerationIndex`. Comparing explicitly avoids
        /// subtracting two uints, which would wrap instead of going negative.
        /// </summary>
        private class EntityEnumerationComparer:IComparer<Entity>
        {
            private readonly Index _enumerationIndex;

            public EntityEnumerationComparer(Index enumerationIndex)
            {
                _enumerationIndex = enumerationIndex;
            }

            public int Compare(Entity x, Entity y)
            {
                var a = x.Get<uint>(_enumerationIndex);
                var b = y.Get<uint>(_enumerationIndex);

                if (a > b)
                    return 1;

                if (a < b)
                    return -1;

                return 0;
            }
        }

        public event Action<IUpdateable> UpdateOrderChanged;
        public event Action<IUpdateable> ActiveChanged;

        bool IUpdateable.Enabled { get { return Active; } }

        /// <summary>
        /// `ActiveChanged` is raised only on an actual change, so repeated assignments of the same
        /// value are silent; `Dispose` relies on this to switch off once.
        /// </summary>
        public bool Active { 
            get 
            { 
                return active; 
            } 

            set 
            {
                if(active != value)
                {
                    active = value;
                    if(ActiveChanged != null)
                        ActiveChanged(this);
                }
            } 
        }

        public int UpdateOrder 
        { 
            get 
            { 
                return updateOrder; 
            } 

            set 
            {
                if(updateOrder != value)
                {
                    updateOrder = value;
                    if(UpdateOrderChanged != null)
                        UpdateOrderChanged(this);            
                }
            } 
        } 

        /// <summary>
        /// Advances the entity engine, and through it every registered system, by one frame, then
        /// feeds the same time to the frame counter.
        /// </summary>
        public void Update(GameTime time)
        {
            if(_engine != null)
                _engine.Update(time);

            _fpsCounter.Update(time);
        }
        #endregion
    }
}
