/*
 * Touch opt-in and a world-parameter refresh for a scene object. The refresh gathers the object
 * and its SceneObject ancestors, then recomputes each model from the top down.
 */
using System.Collections.Generic;

namespace Evtero.Scene
{
    public partial class SceneObject
    {
        private bool _acceptAllTouchEvents;

        public void AcceptAllTouchEvent()
        {
            _acceptAllTouchEvents = true;
            IsTouchable = true;
        }

        public void UpdateModelsForAllParents()
        {
            var chain = new List<SceneObject>();
            // The chain stops at the first parent that is not a SceneObject.
            for (var current = this; current != null; current = current.Parent as SceneObject)
            {
                chain.Add(current);
            }

            SceneObjectModel parentModel = null;
            // Runs from the top of the chain down: the topmost object gets a null parent model,
            // and each object below uses the model just computed.
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                chain[i].Model.CalculateWorldParams(parentModel);
                parentModel = chain[i].Model;
            }
        }
    }
}
