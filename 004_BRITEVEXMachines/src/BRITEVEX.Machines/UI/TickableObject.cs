/*
 * A scene object that registers itself as a game component when created and removes itself on
 * disposal; Active just reads and writes Enabled.
 */
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.UI
{
    public class TickableObject : SceneObject
    {
        public TickableObject(Game game) : base(game, null)
        {
            game.AddComponent(this);
        }

        public bool Active
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Game != null)
                Game.RemoveComponent(this, ComponentRemoveMode.None);
            base.Dispose(disposing);
        }
    }
}
