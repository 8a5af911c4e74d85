/*
 * A scene object, built with null as the base's second argument, that on each self-update calls
 * Update on every wrapped IUpdateable, in array order, with the frame's time.
 */
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots
{
    internal class UpdatebleSceneObject : SceneObject
    {
        private readonly IUpdateable[] _updateable;

        public UpdatebleSceneObject(Game game, params IUpdateable[] updateable) : base(game, null)
        {
            _updateable = updateable;
        }

        protected override void UpdateSelf(GameTime time)
        {
            for (int i = 0; i < _updateable.Length; i++)
            {
                _updateable[i].Update(time);
            }
        }
    }
}
