/*
 * Supplies one activator per engine that does nothing, so multi-engine code that expects
 * anticipator activators runs without any anticipation animation. Loading and both free-spin hooks
 * are left empty.
 */
using System.Collections.ObjectModel;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    internal class MutliEngineFakeAnticipatorActivatorComponent : MultiEngineAnticipatorActivatorComponentBase
    {
        public MutliEngineFakeAnticipatorActivatorComponent(
            MultiEngineReelConfigComponent configComponent,
            MultiEngineReelEngineComponent reelEngineComponent)
            : base(configComponent, reelEngineComponent)
        {
        }

        protected override void OnLoad()
        {
        }

        protected override void OnInitialize()
        {
            var anticipators = new System.Collections.Generic.List<IReelAnimationActivator>();
            // The collection is built on initialize with exactly EnginesCount entries, entry i for
            // engine i.
            for (int i = 0; i < ConfigComponent.EnginesCount; i++)
            {
                anticipators.Add(new FakeAnticipatorActivator());
            }

            AnticipatorActivators = new ReadOnlyCollection<IReelAnimationActivator>(anticipators);
        }

        protected override void BeginFreeSpinsOnEntered()
        {
        }

        protected override void BeginFreeSpinsOnExited()
        {
        }

        /// <summary>
        /// Start and Stop have no effect, and AnimationDuration reports 0 for any parameters;
        /// Engine is only stored.
        /// </summary>
        private sealed class FakeAnticipatorActivator : IReelAnimationActivator
        {
            public ReelEngine Engine { get; set; }
            public void Start(IReelActivatorParameters parameters)
            {            
            }

            public void Stop(IReelActivatorParameters parameters)
            {            
            }

            public float AnimationDuration(IReelActivatorParameters parameters)
            {
                return 0;
            }
        }
    }
}
