/*
 * Implements ISlotComponent for slot components, taking the start-game response as data and the
 * game environment as model and keeping a lifetime scope. Load wraps the resource manager in a
 * recording builder, so each Build call is also listed with its type and path. That list drives
 * rebuilding on initialize and unloading on deinitialize. On dispose the resources are unloaded
 * with disposal and the list is cleared. Generic resource calls go through reflection because each
 * record holds only a runtime Type.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Autofac;

    using BRITEVEX.Machines.Bind;
    using BRITEVEX.Machines.Controllers;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Resources;
    using BRITEVEX.Machines.Slots.Components.Infra;

    public abstract partial class SlotComponentBase : ISlotComponent
    {
        private readonly List<ResourceRecord> _resources = new List<ResourceRecord>();

        protected ComponentResourceManager Resources { get; } = new ComponentResourceManager();

        /// <summary>
        /// Built fresh on each read from the state machine's current response. If the state
        /// machine, its request or the response is null, the win reads 0.
        /// </summary>
        protected MachineState MachineModel => new MachineState(StateMachine?.MakeRequest?.CurrentResponse);

        protected sealed class MachineState
        {
            public readonly SpinState Spin;

            public MachineState(SpinResponseEx currentResponse)
            {
                Spin = new SpinState(currentResponse);
            }
        }

        protected sealed class SpinState
        {
            public readonly double Win;

            public SpinState(SpinResponseEx response)
            {
                Win = response == null ? 0 : response.WinAmount;
            }
        }

        /// <summary>
        /// Null is accepted and clears the response; any other type that is not a start-game
        /// response throws.
        /// </summary>
        void ISlotComponent.SetData(object param)
        {
            var response = param as StartGameResponseEx;

            if (param != null && response == null)
                throw new ArgumentException("A slot component's data is the start game response, not " + param.GetType().Name);

            StartGameResponse = response;
        }

        /// <summary>
        /// Null is accepted and clears the environment; any other type throws.
        /// </summary>
        void ISlotComponent.SetModel(object param)
        {
            var environment = param as GameEnvironment;

            if (param != null && environment == null)
                throw new ArgumentException("A slot component's model is the game environment, not " + param.GetType().Name);

            GameEnvironment = environment;
        }

        void ISlotComponent.WithScope(ILifetimeScope scope)
        {
            Scope = scope;
        }

        /// <summary>
        /// Throws without a resource manager. Otherwise the old records are cleared first, so a
        /// second Load does not list resources twice.
        /// </summary>
        void Bind.IResourceLoader.Load()
        {
            if (ResourceManager == null)
                throw new InvalidOperationException(GetType().Name + " has no resource manager to load its resources with");

            _resources.Clear();
            Load(new RecordingBuilder(ResourceManager, _resources));
        }

        bool ISlotComponent.ResourcesHasAny => _resources.Count > 0;

        /// <summary>
        /// Without a manager this does nothing. Each failed rebuild is logged, and the loop goes on
        /// to the next resource.
        /// </summary>
        void ISlotComponent.ResourcesInitialize()
        {
            if (ResourceManager == null)
                return;

            foreach (var resource in _resources)
            {
                if (!resource.TryBuild(ResourceManager))
                    Log.Warn(string.Format("{0}: resource '{1}' could not be built again", GetType().Name, resource.Path));
            }
        }

        /// <summary>
        /// Unloads without disposing and keeps the records, so ResourcesInitialize can build the
        /// same resources again.
        /// </summary>
        void ISlotComponent.ResourcesDeinitialize()
        {
            UnloadResources(false);
        }

        /// <summary>
        /// Unloads with disposal, forgets the records, then disposes the component's own resource
        /// manager.
        /// </summary>
        void ISlotComponent.ResourcesDispose()
        {
            UnloadResources(true);
            _resources.Clear();
            Resources.Dispose();
        }

        private void UnloadResources(bool dispose)
        {
            if (ResourceManager == null)
                return;

            foreach (var resource in _resources)
                resource.Unload(ResourceManager, dispose);
        }

        private sealed class ResourceRecord
        {
            /// <summary>
            /// Looked up once by name among generic method definitions; First throws on first use
            /// of this class if there is no match.
            /// </summary>
            private static readonly MethodInfo TryBuildMethod = typeof(IResourceManager).GetRuntimeMethods()
                .First(m => m.Name == nameof(IResourceManager.TryBuild) && m.IsGenericMethodDefinition);

            private static readonly MethodInfo UnloadMethod = typeof(IResourceManager).GetRuntimeMethods()
                .First(m => m.Name == nameof(IResourceManager.Unload) && m.IsGenericMethodDefinition);

            public readonly Type Type;
            public readonly string Path;

            public ResourceRecord(Type type, string path)
            {
                Type = type;
                Path = path;
            }

            public bool TryBuild(IResourceManager manager)
            {
                // Closes the generic TryBuild over the stored type; a record for SceneObject calls
                // TryBuild<SceneObject>(Path).
                return (bool)TryBuildMethod.MakeGenericMethod(Type).Invoke(manager, new object[] { Path });
            }

            public void Unload(IResourceManager manager, bool dispose)
            {
                // Value-type records are skipped, so they are never unloaded.
                if (Type.GetTypeInfo().IsValueType)
                    return;

                UnloadMethod.MakeGenericMethod(Type).Invoke(manager, new object[] { Path, dispose });
            }
        }

        private sealed class RecordingBuilder : IResourceBuilder
        {
            private readonly IResourceBuilder _inner;
            private readonly List<ResourceRecord> _records;

            public RecordingBuilder(IResourceBuilder inner, List<ResourceRecord> records)
            {
                _inner = inner;
                _records = records;
            }

            /// <summary>
            /// Builds first and records afterwards, so a Build that throws leaves no record.
            /// </summary>
            public void Build<T>(string path)
            {
                _inner.Build<T>(path);
                _records.Add(new ResourceRecord(typeof(T), path));
            }
        }
    }
}
