/*
 * Data records for state transitions. Each transition has an id, a target state id and an untyped
 * action. One subtype adds an event id. The other names an object, state and action, and carries a
 * flag and untyped action parameters.
 */
using System;
using Evtero.JSON;
using Evtero.Actions;

namespace Evtero.SceneV2.Resource
{
    public class AbstractTransitionResource
    {
        [JSONValue(Name = "id")]
        public string Id;

        [JSONValue(Name = "target")]
        public string TargetStateID;

        public object Action;
    }

    public class IdEventTransitionResource : AbstractTransitionResource
    {
        [JSONValue(Name = "eventId")]
        public string EventId;
    }

    public class ActionTransitionResource : AbstractTransitionResource
    {
        [JSONValue(Name = "object")]
        public string ObjectID;

        [JSONValue(Name = "state")]
        public string StateID;

        [JSONValue(Name = "action")]
        public string ActionName;

        [JSONValue(Name = "genEvent")]
        public bool GenerateEvent;
        /// <summary>
        /// Has no JSON name attribute, unlike the other fields of this class.
        /// </summary>
        public object[] ActionParams;

        /// <summary>
        /// GenerateEvent is true unless the data sets "genEvent" to false.
        /// </summary>
        public ActionTransitionResource() {
            GenerateEvent = true;
        }
    }
}
