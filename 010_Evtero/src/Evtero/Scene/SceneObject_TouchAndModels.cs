using System.Collections.Generic;

namespace Evtero.Scene
{
    // Touch capture of a whole panel and world models brought up to date at once, as the older panels call them
    // (a panel that takes every touch so nothing under it is touched; a position read right after a layout change).
    public partial class SceneObject
    {
        private bool _acceptAllTouchEvents;

        /// <summary>Makes the object take every touch that reaches it, inside its area or not, so none passes beneath.</summary>
        public void AcceptAllTouchEvent()
        {
            _acceptAllTouchEvents = true;
            IsTouchable = true;
        }

        /// <summary>Recalculates the world parameters of this object's model and of every parent's, from the root down.</summary>
        public void UpdateModelsForAllParents()
        {
            var chain = new List<SceneObject>();
            for (var current = this; current != null; current = current.Parent as SceneObject)
            {
                chain.Add(current);
            }

            SceneObjectModel parentModel = null;
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                chain[i].Model.CalculateWorldParams(parentModel);
                parentModel = chain[i].Model;
            }
        }
    }
}
