/*
 * Node-based part of the reference anticipators activator: a constructor that takes control nodes
 * by casting them to scene objects, protected accessors for subclasses, and stopping of
 * anticipators. An anticipator is stopped by posting the stop state event. The event goes to the
 * node's control when the animation is a node-backed scene object that has one, and to the
 * animation itself otherwise.
 */
namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators {
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.Scene.V3;
    using ReelsEngine;

    internal partial class ReferenceAnticipatorsActivator {
        public ReferenceAnticipatorsActivator(Dictionary<int, ControlNode> referencedObjects, AnimationNameConvention animationConvention, ReferenceAnticipatorsRenderObject render, Vector2D offset)
            : this(referencedObjects.ToDictionary(pair => pair.Key, pair => (SceneObject)pair.Value), animationConvention, render, offset) {
        }

        protected List<ReelAnticipatorInfo?> AnticipatorsByReels {
            get { return _anticipatorsByReels; }
        }

        protected ReferenceAnticipatorsRenderObject Render {
            get { return _render; }
        }

        protected AnimationNameConvention AnimationConvention {
            get { return _animationConvention; }
        }

        protected virtual void DoStopAnticipator(IReelActivatorParameters parameters, ReelAnticipatorInfo? anticipator) {
            if ( anticipator.HasValue ) {
                // Only the anticipator's first component receives the stop event; an anticipator
                // without a value does nothing.
                PostAnticipatorEvent((SceneObject)anticipator.Value.Anticipator.Components.All[0], _animationConvention.GetStopStateName());
            }
        }

        private static ControlNode AnticipatorControl(SceneObject animation) {
            var host = animation as NodeSceneObject;
            // Scene objects that are not backed by a node give null, which makes
            // PostAnticipatorEvent post to the animation directly.
            return host != null ? host.Node.FindByControl() : null;
        }

        private static void PostAnticipatorEvent(SceneObject animation, string stateName) {
            var control = AnticipatorControl(animation);
            if ( control != null ) {
                control.PostStateMachineEvent(stateName);
            } else {
                animation.PostStateMachineEvent(stateName);
            }
        }
    }
}
