/*
 * Data records for a hierarchical state machine. Every state carries an id, an untyped OnEnter
 * action, two property dictionaries and a dictionary of nested states keyed by FastString. A
 * regular state adds a transition list, a child mode and an initial state name. A state machine
 * further adds repost targets, and a final state adds nothing. The collections are created in
 * constructors and exposed through getter-only properties, so they are filled in place.
 */
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.States;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;

namespace Evtero.SceneV2.Resource
{
    public class AbstractStateResource
    {
        /// <summary>
        /// Created empty per instance and never replaced, so States is never null.
        /// </summary>
        Dictionary<FastString, AbstractStateResource> states;

        public string Id;

        public object OnEnter;

        public Dictionary<string, object> SelfProperties {
            get;
            set;
        }

        public Dictionary<string, object> OtherProperties
        {
            get;
            set;
        }

        public AbstractStateResource()
        {
            states = new Dictionary<FastString, AbstractStateResource>();
        }

        public Dictionary<FastString, AbstractStateResource> States { get { return states; } }
    }

    public class StateResource : AbstractStateResource
    {
        /// <summary>
        /// Created empty in the constructor; Transitions returns this same list.
        /// </summary>
        List<AbstractTransitionResource> transitions;

        [JSONValue(Name = "mode")]
        public ChildMode ChildMode;

        [JSONValue(Name = "initial")]
        public string InitialState;

        public StateResource()
        {
            transitions = new List<AbstractTransitionResource>();
        }

        public List<AbstractTransitionResource> Transitions { get { return transitions; } }
    }

    public class StateMachineResource : StateResource
    {
        /// <summary>
        /// Read from the "repostTargets" key together with the RepostToChild flag below.
        /// </summary>
        [JSONValue(Name = "repostTargets")]
        public string[] RepostTargets;

        [JSONValue(Name = "repostToChild")]
        public bool RepostToChild;
    }

    public class FinalStateResource : AbstractStateResource
    {
    }
}
