/*
 * Drives reel anticipation animations that reuse existing scene objects. The constructor wraps
 * each object keyed by icon index. Start records an entry per reel and hands a positioned entry to
 * the shared render object, and Stop removes them again. The start and stop animation hooks fire
 * only on the first and last entry for a given icon, so several reels anticipating the same icon
 * share one running animation. Engine must be assigned before Start runs, because Start reads the
 * symbol size from it.
 */
namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators {
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using ReelsEngine;
    using BRITEVEX.Shared;

    internal partial class ReferenceAnticipatorsActivator: IReelAnimationActivator {
        /// <summary>
        /// Maps icon index to the wrapper created in the constructor, not to the object that was
        /// passed in.
        /// </summary>
        private readonly Dictionary<int, SceneObject> _referencedObjects;
        /// <summary>
        /// Holds one entry per active anticipation; the same icon may appear several times, on
        /// different reels.
        /// </summary>
        private readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;
        private readonly AnimationNameConvention _animationConvention;
        private readonly ReferenceAnticipatorsRenderObject _render;
        private readonly Vector2D _offset;

        public ReferenceAnticipatorsActivator(Dictionary<int, SceneObject> referencedObjects, AnimationNameConvention animationConvention, ReferenceAnticipatorsRenderObject render, Vector2D offset) {
            _animationConvention = animationConvention;
            _render = render;
            _offset = offset;
            _referencedObjects = new Dictionary<int, SceneObject>();
            _anticipatorsByReels = new List<ReelAnticipatorInfo?>();

            // Each object is detached from its parent before it is added to a new
            // ReferenceModelSceneObject, and that wrapper then takes the object's place under the
            // old parent; the wrapper is what gets tracked and drawn.
            foreach ( var pair in referencedObjects ) {
                var parent = pair.Value.SceneParent;
                var referent = new ReferenceModelSceneObject(pair.Value.Game, null);

                parent.RemoveChild(pair.Value, ComponentRemoveMode.ChildOnly);
                referent.AddChild(pair.Value);
                parent.AddChild(referent);

                _referencedObjects.Add(pair.Key, referent);
            }
        }

        public virtual void Start(IReelActivatorParameters parameters) {
            var iconId = parameters.IconIndex;
            // Icons without a referenced object are ignored, so Start does nothing for them.
            if ( !_referencedObjects.ContainsKey(iconId) ) {
                return;
            }

            var reel = parameters.ReelNumber;
            var referencedObject = _referencedObjects[iconId];
            // The horizontal position is the offset plus one symbol width per reel: with a symbol
            // width of 150, reel 2 sits at offset.X + 300 and offset.Y.
            var anticipator = new ReferenceAnticipator {
                                                           Anticipator = referencedObject,
                                                           Position = _offset + new Vector2D(reel*Engine.InternalConfig.SymbolSize.X, 0),
                                                           Reel = reel
                                                       };
            _render.Anticipators.Add(anticipator);
            // The start state is posted only when no recorded entry already uses this icon. All is
            // true for an empty list, so the first anticipation always triggers it, and the check
            // runs before this entry is added.
            if ( _anticipatorsByReels.All(a => a.HasValue && a.Value.IconId != iconId) ) {
                PostAnticipatorEvent((SceneObject)referencedObject.Components.All[0], _animationConvention.GetStartStateName());
            }

            _anticipatorsByReels.Add(new ReelAnticipatorInfo(iconId, reel, referencedObject));
        }

        public virtual void Stop(IReelActivatorParameters parameters) {
            var reel = parameters.ReelNumber;
            // An IconIndex of -1 matches every icon on the reel; otherwise only entries for that
            // icon are stopped. The query is copied to a list because entries are removed from the
            // source list inside the loop.
            var anticipators = _anticipatorsByReels
                .Where(a => a.HasValue && a.Value.ReelIndex == reel && (parameters.IconIndex == -1 || a.Value.IconId == parameters.IconIndex))
                .ToList();
            for ( var i = 0; i < anticipators.Count; i++ ) {
                var anticipator = anticipators[i];
                if ( !anticipator.HasValue ) {
                    continue;
                }

                // Remove compares the struct fields and drops the first entry equal to this one.
                _anticipatorsByReels.Remove(anticipator);
                // Render entries are matched by wrapper reference and reel, since one wrapper can
                // be rendered on several reels at once.
                var renderAnticipator = _render.Anticipators.FirstOrDefault(r => ReferenceEquals(r.Anticipator, anticipator.Value.Anticipator) && r.Reel == reel);
                if ( renderAnticipator != null ) {
                    _render.Anticipators.Remove(renderAnticipator);
                }

                // The stop hook runs only once the last entry for this icon is gone, mirroring the
                // check in Start.
                if ( _anticipatorsByReels.All(a => a.HasValue && a.Value.IconId != anticipator.Value.IconId) ) {
                    DoStopAnticipator(parameters, anticipator);
                }
            }
        }

        public virtual float AnimationDuration(IReelActivatorParameters parameters) {
            var reel = parameters.ReelNumber;
            // Uses the first matching entry. A control found for the animation takes precedence,
            // then the animation's own start state if it exists, and the result is 0 when no entry
            // or state is found.
            var anticipator = _anticipatorsByReels.FirstOrDefault(a => a.HasValue && a.Value.ReelIndex == reel && (parameters.IconIndex == -1 || a.Value.IconId == parameters.IconIndex));
            if ( anticipator.HasValue ) {
                var animation = (SceneObject)anticipator.Value.Anticipator.Components.All[0];
                var stateName = _animationConvention.GetStartStateName();
                var control = AnticipatorControl(animation);
                if ( control != null ) {
                    return control.FindStateDuration(stateName);
                }
                if ( animation.StateMachine.FindStateById(stateName) != null ) {
                    return animation.FindStateDuration(stateName);
                }
            }

            return 0;
        }

        public ReelEngine Engine { get; set; }

        protected struct ReelAnticipatorInfo {
            public readonly int IconId;
            public readonly int ReelIndex;
            public readonly SceneObject Anticipator;

            public ReelAnticipatorInfo(int iconId, int reelIndex, SceneObject anticipator) {
                IconId = iconId;
                ReelIndex = reelIndex;
                Anticipator = anticipator;
            }
        }
    }
}
