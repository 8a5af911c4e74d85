namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators {
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.Scene.V3;
    using ReelsEngine;

    /// <summary>
    /// The newer activators' half: anticipators given as V3 nodes (each hung in its referent as its host scene object, as
    /// ReferenceAnticipatorsActivatorComponent's V3 half does), and what the subclasses read and replace: the active
    /// anticipators by reel, the render object, the animation names and the step that stops an anticipator's animation.
    /// </summary>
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

        /// <summary>Stops the animation of an anticipator no reel shows any more: its stop state.</summary>
        protected virtual void DoStopAnticipator(IReelActivatorParameters parameters, ReelAnticipatorInfo? anticipator) {
            if ( anticipator.HasValue ) {
                PostAnticipatorEvent((SceneObject)anticipator.Value.Anticipator.Components.All[0], _animationConvention.GetStopStateName());
            }
        }

        /// <summary>The control node of an anticipator given as a V3 node (its host scene object holds it), null for an older one.</summary>
        private static ControlNode AnticipatorControl(SceneObject animation) {
            var host = animation as NodeSceneObject;
            return host != null ? host.Node.FindByControl() : null;
        }

        /// <summary>Sends the state event to the anticipator's art: a V3 node's own state machine, else the scene object's.</summary>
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
