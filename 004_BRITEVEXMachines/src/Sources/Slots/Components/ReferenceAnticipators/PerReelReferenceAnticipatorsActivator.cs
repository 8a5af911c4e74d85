/*
 * Shows anticipation animations per reel by placing existing scene objects, keyed by icon and
 * reel, into a shared render list. The constructor wraps each referenced object in a new
 * ReferenceModelSceneObject that takes the object's place under its parent, and keeps the wrapper.
 * Start adds a positioned entry to the render's Anticipators list and records it in
 * _anticipatorsByReels. Stop removes the matching record and render entry and may post the stop
 * event. AnimationDuration reads the start-state length of the recorded animation. Engine must be
 * set before Start, because positions use its symbol size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    internal class PerReelReferenceAnticipatorsActivator : IReelAnimationActivator
    {
        /// <summary>
        /// The first argument is the icon from class GameIcons, the second is reel number
        /// </summary>
        /// <param name="animationConvention">Animation convention</param>
        /// <param name="render">The specified render object, where the anticipator will add</param>
        /// <param name="offset">Offset a relative position on reel</param>
        /// <param name="offsetsByReels">Column-by-column offset</param>
        public PerReelReferenceAnticipatorsActivator(List<Tuple<int, int, SceneObject>> referencedObjects, AnimationNameConvention animationConvention, ReferenceAnticipatorsRenderObject render, Vector2D offset, List<float> offsetsByReels)
        {
            _animationConvention = animationConvention;
            _render = render;
            _offset = offset;
            _offsetsByReels = offsetsByReels;

            _referencedObjects = new List<Tuple<int, int, SceneObject>>();
            _anticipatorsByReels = new List<ReelAnticipatorInfo?>();

            foreach (var obj in referencedObjects)
            {
                // The object is moved under the wrapper, and the wrapper is added to the object's
                // former parent.
                var parent = obj.Item3.SceneParent;
                var model = new ReferenceModelSceneObject(obj.Item3.Game, null);

                parent.RemoveChild(obj.Item3);
                model.AddChild(obj.Item3);
                parent.AddChild(model);

                // Keeps the icon and reel, but stores the wrapper in place of the original object.
                _referencedObjects.Add(new Tuple<int, int, SceneObject>(obj.Item1, obj.Item2, model));
            }
        }

        #region IReelAnimationActivator

        public void Start(IReelActivatorParameters parameters)
        {
            int iconId = parameters.IconIndex;
            // Icons with no referenced object are ignored.
            if (_referencedObjects.All(o => o.Item1 != iconId)) return;

            var reel = parameters.ReelNumber;
            // Once the icon is known, an entry must exist for this reel, or First throws
            // InvalidOperationException.
            var settedObj = _referencedObjects.First(o => o.Item1 == iconId && o.Item2 == parameters.ReelNumber);
            // The position is _offset plus reel × symbol width across and symbol height × the
            // reel's factor down. For example, offset (10,0), symbol size (200,180), reel 2 and
            // factor 0.5 give (410,90).
            var anticipator = new ReferenceAnticipator
            {
                Anticipator = settedObj.Item3,
                Position = _offset + new Vector2D(reel * Engine.InternalConfig.SymbolSize.X, Engine.InternalConfig.SymbolSize.Y * _offsetsByReels[reel]),
                Reel = reel,
            };
            _render.Anticipators.Add(anticipator);

            // The start event is posted unless some recorded anticipator differs in both icon and
            // reel. It is also posted when nothing is recorded. For example, with (icon 3, reel 0)
            // recorded, starting icon 5 on reel 1 posts nothing, while icon 3 on reel 1 posts.
            if (!_anticipatorsByReels.Any(a => a.HasValue && a.Value.IconId != iconId && a.Value.ReelIndex != reel))
            {
                ((SceneObject)settedObj.Item3.Components.All[0]).PostStateMachineEvent(_animationConvention.GetStartStateName());
            }

            // The record is added after the check, so the check never sees the current start.
            // Starting the same icon and reel twice adds two records.
            _anticipatorsByReels.Add(new ReelAnticipatorInfo(iconId, reel, settedObj.Item3));
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            int reel = parameters.ReelNumber;
            // An IconIndex of -1 matches any icon on the reel; only the first matching record is
            // used.
            var anticipator = _anticipatorsByReels.FirstOrDefault(a => a.HasValue && a.Value.ReelIndex == reel && (parameters.IconIndex == -1 || a.Value.IconId == parameters.IconIndex));

            if (!anticipator.HasValue)  return;

            _anticipatorsByReels.Remove(anticipator);
            
            // The render entry is matched by both the anticipator object and the reel.
            var target = _render.Anticipators.FirstOrDefault(i => i.Anticipator == anticipator.Value.Anticipator && i.Reel == reel);
            if (target != null) _render.Anticipators.Remove(target);
                    
            // The stop event is posted only when no remaining record is on this reel, and also
            // when the list is now empty.
            if (_anticipatorsByReels.All(a => a.HasValue && a.Value.ReelIndex != reel))
            {
                ((SceneObject)anticipator.Value.Anticipator.Components.All[0]).PostStateMachineEvent(_animationConvention.GetStopStateName());
            }
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            int reel = parameters.ReelNumber;
            // Uses the same lookup as Stop. It returns 0 when nothing is recorded or the start
            // state does not exist.
            ReelAnticipatorInfo? anticipator = _anticipatorsByReels.FirstOrDefault(a => a.HasValue && a.Value.ReelIndex == reel && (parameters.IconIndex == -1 || a.Value.IconId == parameters.IconIndex));

            if (anticipator.HasValue)
            {
                var animation = (SceneObject)anticipator.Value.Anticipator.Components.All[0];
                var startState = _animationConvention.GetStartStateName();
                if (animation.StateMachine.FindStateById(startState) != null)
                {
                    return animation.FindStateDuration(startState);
                }
            }

            return 0;
        }

        #endregion
        
        public ReelEngine Engine { get; set; }

        private readonly List<Tuple<int, int, SceneObject>> _referencedObjects; /// The first argument is the icon from class GameIcons, the second is reel number
        /// <summary>
        /// Only non-null values are ever added, so the HasValue checks always pass for stored
        /// entries.
        /// </summary>
        private readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;

        private readonly AnimationNameConvention _animationConvention;
        private readonly ReferenceAnticipatorsRenderObject _render;
        private readonly Vector2D _offset;
        /// <summary>
        /// Indexed by reel number and multiplied by the symbol height, so it needs an entry for
        /// every reel that is started.
        /// </summary>
        private readonly List<float> _offsetsByReels;

        /// <summary>
        /// Records one started anticipation: the icon, the reel and the wrapper object that plays
        /// it.
        /// </summary>
        private struct ReelAnticipatorInfo
        {
            public readonly int IconId;
            public readonly int ReelIndex;
            public readonly SceneObject Anticipator;

            public ReelAnticipatorInfo(int iconId, int reelIndex, SceneObject anticipator)
            {
                IconId = iconId;
                ReelIndex = reelIndex;
                Anticipator = anticipator;
            }
        }
    }
}
