/*
 * Adapts a scene object to IResourcePositionWrapper by reading and writing its model position.
 * Code that drives positions can then move a scene object through that interface.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Utils.Bezier
{
    class SceneObjectPositionWrapper : IResourcePositionWrapper
    {
        private readonly SceneObject _sceneObject;

        public SceneObjectPositionWrapper(SceneObject sceneObject)
        {
            _sceneObject = sceneObject;
        }

        public Vector2D Position
        {
            get { return _sceneObject.Model.Position; }
            set { _sceneObject.Model.Position = value; }
        }
    }
}
