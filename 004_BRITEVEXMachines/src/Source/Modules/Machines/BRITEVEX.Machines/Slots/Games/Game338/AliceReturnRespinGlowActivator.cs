/*
 * Plays glow animations on single icons during respins. Two glow objects, keyed by icon index 0
 * and 1, are found in the anticipators scene. A render object built from that scene is attached to
 * the given container. Start restarts the chosen glow and adds an anticipator placed from the
 * reel, the icon position and a per-reel offset. Stop resets both glows and empties the render
 * list. Engine must be set before Start, because Start reads its symbol size.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnRespinGlowActivator : IReelAnimationActivator
    {
        private const string ShowState = "show";
        private const string DefaultState = "default"; 

        private readonly Vector2D _offset;
        /// <summary>
        /// Indexed by reel number, in symbol heights. It is subtracted from the icon position for
        /// icon index 0 and added for index 1.
        /// </summary>
        private readonly List<float> _offsetsByReels;
        /// <summary>
        /// Only keys 0 and 1 exist, so Start or AnimationDuration with any other IconIndex throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, SceneObject> _glowObjects;
        private readonly ReferenceAnticipatorsRenderObject _render;


        public ReelEngine Engine { get; set; }


        public AliceReturnRespinGlowActivator(SceneObject anticipatorsScene, SceneObject container, Vector2D offset, 
            List<float> offsetsByReels)
        {
            _offset = offset;
            _offsetsByReels = offsetsByReels;
            _render = new ReferenceAnticipatorsRenderObject(anticipatorsScene.Game, anticipatorsScene.ContentManager);
            _glowObjects = new Dictionary<int, SceneObject>
                           {
                               {0, anticipatorsScene.FindById<SceneObject>("anticipator_icon_0")},
                               {1, anticipatorsScene.FindById<SceneObject>("anticipator_icon_1")}
                           };
            // Anticipators added to the render in Start are drawn as children of this container.
            container.AddChild(_render);
        }


        public void Start(IReelActivatorParameters parameters)
        {
            var glowObject = _glowObjects[parameters.IconIndex];

            // Posting default before show restarts the show state even when the glow is already
            // showing.
            glowObject.PostStateMachineEvent(DefaultState);
            glowObject.PostStateMachineEvent(ShowState);
            // With offset (10,20), symbol size (100,80), reel 2, IconPosition 1, IconIndex 0 and
            // offsetsByReels[2]=0.5, the position is (10+200, 20+80*(1-0.5)) = (210,60).
            _render.Anticipators.Add(new ReferenceAnticipator
                                     {
                                         Anticipator = glowObject,
                                         Reel = parameters.ReelNumber,
                                         Position = _offset + new Vector2D(parameters.ReelNumber * Engine.InternalConfig.SymbolSize.X,
                                                      Engine.InternalConfig.SymbolSize.Y * (parameters.IconPosition +
                                                          (parameters.IconIndex == 0 ? -1 : 1) * _offsetsByReels[parameters.ReelNumber]))
                                     });
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            // Both glows are reset whatever the parameters are, and then every anticipator is
            // removed from the render.
            foreach (var o in _glowObjects)
            {
                o.Value.PostStateMachineEvent(DefaultState);
            }

            _render.Anticipators.Clear();
        }
       
        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            // The duration is the length of the show state on the glow for that icon index.
            return _glowObjects[parameters.IconIndex].FindStateDuration(ShowState);
        }
    }
}
